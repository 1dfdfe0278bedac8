// Stand-in for the game engine (UnityEngine): simulated, deterministic time (World counts it).
namespace UnityEngine
{
	public static class Time
	{
		// Inside a fixed step, time is the fixed step's time, as in the engine.
		public static float time { get { return (float)(World.inFixedStep ? World.fixedTime : World.time); } }
		public static float deltaTime { get { return World.deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get { return (float)World.unscaledTime; } }
		public static float timeSinceLevelLoad { get { return (float)(World.time - World.levelLoadTime); } }
	}
}
