// Stand-in for the game engine (UnityEngine): immediate-mode GUI with no layout and no drawing.
// Each OnGUI pass records the text of every label, button and toggle, which the host reads as the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static Color contentColor = Color.white;

		public static void Label(Rect position, string text) { GuiRecorder.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { GuiRecorder.Add(text); }
		public static bool Button(Rect position, string text) { return GuiRecorder.Control(text, null); }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GuiRecorder.Add(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GuiRecorder.Add(text); }
		// A texture shows as its name.
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			if (image) GuiRecorder.Add(image.name);
		}
		public static bool Button(string text, params GUILayoutOption[] options) { return GuiRecorder.Control(text, null); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GuiRecorder.Control(text, null); }
		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GuiRecorder.Control(content.text, content.tooltip) ? !value : value;
		}

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GuiRecorder.Add(text); }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.Euler(0f, 0f, angle), Vector3.one)
				* Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public sealed class GUILayoutOption { }

	// The host's view of the GUI: the frame loop brackets each frame's OnGUI calls with BeginPass
	// and EndPass; the host clicks between frames, and each click fires the first control of the
	// next pass that it names.
	internal static class GuiRecorder
	{
		static List<string> pass = new List<string>();
		static readonly List<string> clicks = new List<string>();

		// The texts of the last completed pass, in the order drawn.
		public static IReadOnlyList<string> Screen { get; private set; } = new List<string>();

		public static void BeginPass()
		{
			pass = new List<string>();
			// The engine starts every OnGUI with the default skin, matrix and colours.
			GUI.skin = null;
			GUI.matrix = Matrix4x4.identity;
			GUI.color = GUI.contentColor = Color.white;
		}

		public static void EndPass()
		{
			Screen = pass;
			clicks.Clear();
		}

		public static void Click(string text) { clicks.Add(text); }

		public static void Reset()
		{
			BeginPass();
			EndPass();
		}

		internal static void Add(string text)
		{
			if (!string.IsNullOrEmpty(text)) pass.Add(text);
		}

		// A control shows its text, or its tooltip where the text is empty; true when a click names it.
		internal static bool Control(string text, string tooltip)
		{
			string shown = string.IsNullOrEmpty(text) ? tooltip : text;
			Add(shown);
			return shown != null && clicks.Remove(shown);
		}
	}
}
