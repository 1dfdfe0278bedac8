// Stand-in for the game engine (UnityEngine): the host's surface, not part of the engine's API.
// The example program and the tests register levels and prefabs, run frames, set input, click GUI
// controls, read the screen and the log, and declare contacts through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float frameTime = 0.02f;
		public static float streamSeconds;          // see Application.GetStreamProgressForLevel
		public static bool echoLog;                 // also print log lines to Console.Out
		public static readonly List<string> LogLines = new List<string>();
		public static event Action<string> Logged;

		internal static void Write(string line)
		{
			LogLines.Add(line);
			if (echoLog) Console.WriteLine(line);
			Logged?.Invoke(line);
		}

		// A fresh world: everything destroyed; levels, input, log, time and settings back to their start.
		public static void Reset()
		{
			World.Clear();
			Input.Clear();
			LogLines.Clear();
			frameTime = 0.02f;
			streamSeconds = 0;
			Time.fixedDeltaTime = 0.02f;
			Time.timeScale = 1;
			Application.isEditor = false;
			Application.absoluteURL = "";
			Application.loadedLevel = 0;
			Screen.width = 1000; Screen.height = 750; Screen.lockCursor = false;
			SystemInfo.graphicsDeviceName = "Stand-in Graphics Card";
			SystemInfo.graphicsDeviceVendor = "Stand-in";
			SystemInfo.graphicsMemorySize = 1024;
			SystemInfo.supportsImageEffects = SystemInfo.supportsRenderTextures = true;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			GuiRecorder.Reset();
		}

		// build() creates the level's objects; they wake after it has run.
		public static void RegisterLevel(int index, string name, Action build)
		{
			World.levels[index] = new World.Level { name = name, build = build };
		}

		public static void LoadFirstLevel(int index = 0) { World.LoadLevel(index, true); }

		// Takes go and its children out of the running level: no callbacks, not found, kept by loads.
		public static void Prefab(GameObject go) { World.MakePrefab(go); }

		// Objects the host creates outside a level build wake at the start of the next frame.
		public static void Frame() { World.Frame(frameTime); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Seconds(float s) { Frames((int)Math.Ceiling(s / frameTime - 1e-4)); }

		public static void Hold(string key) { Input.held.Add(key); Input.releaseAfterFrame.Remove(key); }
		public static void Release(string key) { Input.held.Remove(key); }
		// Held for the next frame only.
		public static void Press(string key) { Input.held.Add(key); Input.releaseAfterFrame.Add(key); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Mouse(bool down) { if (down) Hold("mouse 0"); else Release("mouse 0"); }
		public static void SetMousePosition(Vector3 p) { Input.mousePosition = p; }

		// The next OnGUI pass: the first control with that text (or tooltip) fires.
		public static void Click(string text) { GuiRecorder.Click(text); }
		public static IReadOnlyList<string> ScreenText { get { return GuiRecorder.Screen; } }

		// A contact between the first colliders of a and b (on them or below): with a speed a
		// collision, without one a trigger. It reports from the next fixed step on.
		public static void Touch(GameObject a, GameObject b, float? relativeSpeed = null)
		{
			Physics.contacts.Add(new Physics.Contact { a = ColliderOf(a), b = ColliderOf(b), speed = relativeSpeed });
		}

		public static void Part(GameObject a, GameObject b)
		{
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			Physics.contacts.RemoveAll(k => k.a == ca && k.b == cb || k.a == cb && k.b == ca);
		}

		static Collider ColliderOf(GameObject go)
		{
			var c = (Collider)(go.GetComponent(typeof(Collider)) ?? go.GetComponentInChildren(typeof(Collider)));
			if (c == null) throw new ArgumentException(go.name + " has no collider");
			return c;
		}

		// "NAME" is the first object of that name in the running levels, "NAME#k" the k-th,
		// counting from 1 in creation order (inactive objects count; prefabs do not).
		public static GameObject Find(string nameOrNameHashK)
		{
			string name = nameOrNameHashK;
			int k = 1, hash = name.LastIndexOf('#');
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n)) { k = n; name = name.Substring(0, hash); }
			foreach (var go in World.Live())
				if (go.name == name && --k == 0) return go;
			return null;
		}

		// The object's transform and its components' public fields, as text.
		public static string Show(GameObject go)
		{
			var sb = new StringBuilder();
			Transform t = go.transform;
			sb.Append(go.name).Append(go.active ? "" : " (inactive)").Append(" tag ").Append(go.tag).Append(" layer ").Append(go.layer).Append('\n');
			sb.Append("  position ").Append(t.position).Append(" rotation ").Append(t.eulerAngles)
				.Append(" scale ").Append(t.localScale).Append('\n');
			foreach (var c in go.components)
			{
				if (c is Transform) continue;
				sb.Append("  ").Append(c.GetType().Name);
				if (c is Behaviour b && !b.enabled) sb.Append(" (disabled)");
				sb.Append(':');
				if (c is Renderer r) sb.Append(" sharedMaterial=").Append(Text(r.sharedMaterial, 0)).Append(';');
				if (c is ParticleEmitter pe) sb.Append(" particleCount=").Append(pe.particles.Length).Append(';');
				foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					sb.Append(' ').Append(f.Name).Append('=').Append(Text(f.GetValue(c), 0)).Append(';');
				sb.Append('\n');
			}
			return sb.ToString();
		}

		static string Text(object v, int depth)
		{
			if (v is Material m && !Object.Dead(m)) return m.Describe();
			if (v is Object o) return Object.Dead(o) ? "null" : o.name;
			if (v == null) return "null";
			if (v is string s) return "\"" + s + "\"";
			if (v is IFormattable fm) return fm.ToString(null, CultureInfo.InvariantCulture);
			if (v.GetType().IsValueType) return v.ToString();
			if (v is IEnumerable e)
			{
				var parts = new List<string>();
				foreach (var x in e) parts.Add(depth < 2 ? Text(x, depth + 1) : "...");
				return "[" + string.Join(", ", parts) + "]";
			}
			if (depth >= 2) return "{...}";
			var sb = new StringBuilder("{");
			foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				sb.Append(' ').Append(f.Name).Append('=').Append(Text(f.GetValue(v), depth + 1)).Append(';');
			return sb.Append(" }").ToString();
		}
	}
}
