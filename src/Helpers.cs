using UnityEngine;
using System.Reflection;
using System.Globalization;

/// <summary>
/// Small shared tools: ranges, text, GUI rects and debug drawing.
/// </summary>
public static class Helpers {
	/// <summary>
	/// Where value sits between from and to, clamped to 0..1. A reversed range gives the reversed
	/// ramp: PercentInRange(4, 16, 1) is 0.8.
	/// </summary>
	public static float PercentInRange(float value, float from, float to) {
		return Mathf.Clamp01((value - from) / (to - from));
	}
	
	/// <summary>
	/// Text that is not a whole number gives 0.
	/// </summary>
	public static int ParseInt(string text) {
		int result;
		int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
		return result;
	}
	
	/// <summary>
	/// Sets the named public field from text in the field's own type (int, float or string). An
	/// unknown field is skipped.
	/// </summary>
	public static void SetField(object target, string field, string value) {
		FieldInfo info = target.GetType().GetField(field);
		if (info == null) return;
		
		System.Type type = info.FieldType;
		if (type == typeof(int)) info.SetValue(target, ParseInt(value));
		else if (type == typeof(float)) info.SetValue(target, float.Parse(value, CultureInfo.InvariantCulture));
		else info.SetValue(target, value);
	}
	
	public static string Capitalize(string text) {
		if (text == string.Empty) return text;
		return text.Substring(0, 1).ToUpper() + text.Substring(1);
	}
	
	/// <summary>
	/// Minutes, seconds and hundredths: 65.3 gives "1:05.30", -1 gives "-0:01.00".
	/// </summary>
	public static string FloatToTimeString(float seconds) {
		int hundredths = (int)(Mathf.Abs(seconds) * 100 + 0.5f);
		return string.Format("{0}{1}:{2:00}.{3:00}", seconds < 0 ? "-" : "", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}
	
	/// <summary>
	/// The rotation's right, up and forward axes as red, green and blue rays.
	/// </summary>
	public static void DrawXYZGizmo(Vector3 position, Quaternion rotation, float size) {
		Debug.DrawRay(position, rotation * Vector3.right * size, Color.red);
		Debug.DrawRay(position, rotation * Vector3.up * size, Color.green);
		Debug.DrawRay(position, rotation * Vector3.forward * size, Color.blue);
	}
	
	/// <summary>
	/// Brings the angle within one turn, then clamps it.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	
	/// <summary>
	/// The path from root down to the component's transform, as Transform.Find takes it.
	/// </summary>
	public static string GetFullName(Component component, Transform root) {
		string path = string.Empty;
		for (Transform t = component.transform; t != root && t != null; t = t.parent)
			path = path == string.Empty ? t.name : t.name + "/" + path;
		return path;
	}
	
	public static bool StringContainsAny(string text, string[] parts) {
		foreach (string part in parts)
			if (text.Contains(part)) return true;
		return false;
	}
	
	/// <summary>
	/// Centred in the GUI space that Global.guiMatrix scales: 1000 wide, and as high as the screen
	/// at that scale.
	/// </summary>
	public static Rect GuiRectCentered(float width, float height) {
		float guiHeight = Screen.height / (Screen.width / 1000.0f);
		return new Rect((1000 - width) / 2, (guiHeight - height) / 2, width, height);
	}
	
	/// <summary>
	/// Centred on the screen, in pixels.
	/// </summary>
	public static Rect RectCentered(float width, float height) {
		return new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
	}
}
