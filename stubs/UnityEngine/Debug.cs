// Stand-in for the game engine (UnityEngine): the log; the host reads it through EngineHost.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write("Log: " + message); }
		public static void Log(object message, Object context) { Write("Log: " + message + Of(context)); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { Write("Warning: " + message + Of(context)); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { Write("Error: " + message + Of(context)); }
		/// <summary>
		/// Draws nothing here; Unity draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static string Of(Object context) { return Object.Dead(context) ? "" : " (" + context.name + ")"; }

		internal static void Write(string line) { EngineHost.Write(line); }
	}
}
