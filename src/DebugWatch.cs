using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the latest value of each watched label, by group, and shows them on screen while
/// Global's debug is on.
/// </summary>
public static class DebugWatch {
	private static string group = string.Empty;
	private static Dictionary<string, Dictionary<string, object>> groups = new Dictionary<string, Dictionary<string, object>>();
	
	// Static, so the drawing is done by a small object of its own, made on first use.
	private static GameObject display;
	
	public static void Start(string name) { group = name; }
	public static void Stop() { group = string.Empty; }
	
	public static void Begin(string name) { Start(name); }
	public static void End() { Stop(); }
	
	public static void Add(string label, object value) { Add(group, label, value); }
	
	public static void Add(string name, string label, object value) {
		if (!groups.ContainsKey(name)) groups[name] = new Dictionary<string, object>();
		groups[name][label] = value;
		
		if (!display) {
			display = new GameObject("DebugWatch");
			display.AddComponent(typeof(Display));
			Object.DontDestroyOnLoad(display);
		}
	}
	
	public class Display : MonoBehaviour {
		public void OnGUI() {
			if (!Global.instance || !Global.instance.debug) return;
			
			foreach (KeyValuePair<string, Dictionary<string, object>> g in groups) {
				if (g.Key != string.Empty) GUILayout.Label(g.Key);
				foreach (KeyValuePair<string, object> v in g.Value)
					GUILayout.Label(v.Key + ": " + v.Value);
			}
		}
	}
}
