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

		public static bool CanStreamedLevelBeLoaded(int index) { return World.levels.ContainsKey(index); }
		public static bool CanStreamedLevelBeLoaded(string name) { return IndexOf(name) >= 0; }
		public static float GetStreamProgressForLevel(int index) { return CanStreamedLevelBeLoaded(index) ? 1 : 0; }
		public static float GetStreamProgressForLevel(string name) { return CanStreamedLevelBeLoaded(name) ? 1 : 0; }

		static int IndexOf(string name)
		{
			foreach (var kv in World.levels) if (kv.Value.name == name) return kv.Key;
			return -1;
		}
	}
}
