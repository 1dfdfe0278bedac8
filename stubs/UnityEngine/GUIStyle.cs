// Stand-in for the game engine (UnityEngine): GUI styles, skins and contents, which keep their values.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState { textColor = other.normal.textColor };
			alignment = other.alignment;
		}

		// A style named in the call, as "h1" or "box".
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public class GUIContent
	{
		public string text = "";
		public string tooltip = "";

		public GUIContent() { }
		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}
	}

	public enum TextAnchor { UpperLeft, MiddleRight, LowerCenter }
}
