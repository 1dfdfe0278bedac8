// Stand-in for the game engine (UnityEngine): keys, buttons, axes and the mouse as the host sets them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { J, K, L, Semicolon, Quote }

	public static class Input
	{
		// Keys and buttons share one set of names ("z", "escape", "[1]", "Thrust"; "mouse 0").
		internal static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> heldBefore = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> frameHeld = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<string> releaseAfterFrame = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		internal static void Clear()
		{
			held.Clear(); heldBefore.Clear(); frameHeld.Clear(); releaseAfterFrame.Clear(); axes.Clear();
			mousePosition = Vector3.zero;
		}

		// The state a frame sees is fixed at its start; Down and Up compare it with the last frame's.
		internal static void BeginFrame()
		{
			frameHeld.Clear();
			frameHeld.UnionWith(held);
		}

		internal static void EndFrame()
		{
			heldBefore.Clear();
			heldBefore.UnionWith(frameHeld);
			held.ExceptWith(releaseAfterFrame);
			releaseAfterFrame.Clear();
		}

		static string Name(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.Semicolon: return ";";
				case KeyCode.Quote: return "'";
				default: return key.ToString().ToLowerInvariant();
			}
		}

		public static bool GetKey(string name) { return frameHeld.Contains(name); }
		public static bool GetKeyDown(string name) { return frameHeld.Contains(name) && !heldBefore.Contains(name); }
		public static bool GetKeyUp(string name) { return !frameHeld.Contains(name) && heldBefore.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetButton(string name) { return GetKey(name); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp("mouse " + button); }

		public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }
	}
}
