// Stand-in for the game engine (UnityEngine): levels and the player's setting.
namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor;
		public static string absoluteURL = "";
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			if (World.levels.ContainsKey(index)) World.pendingLevel = index;
			else Debug.LogError("Level " + index + " is not registered");
		}

		public static void LoadLevel(string name) { LoadLevel(IndexOf(name)); }

		public static bool CanStreamedLevelBeLoaded(int index) { return GetStreamProgressForLevel(index) >= 1; }
		public static bool CanStreamedLevelBeLoaded(string name) { return CanStreamedLevelBeLoaded(IndexOf(name)); }

		// With EngineHost.streamSeconds S, level k (k >= 1) streams in from (k-1)·S to k·S seconds of
		// play; without it every registered level is in.
		public static float GetStreamProgressForLevel(int index)
		{
			if (!World.levels.ContainsKey(index)) return 0;
			float s = EngineHost.streamSeconds;
			return s > 0 ? Mathf.Clamp01(Time.realtimeSinceStartup / s - (index - 1)) : 1;
		}
		public static float GetStreamProgressForLevel(string name) { return GetStreamProgressForLevel(IndexOf(name)); }

		static int IndexOf(string name)
		{
			foreach (var kv in World.levels) if (kv.Value.name == name) return kv.Key;
			return -1;
		}
	}
}
