// Stand-in for the game engine (UnityEngine): the screen and the graphics card; the host may set them.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1000;
		public static int height = 750;
		public static bool lockCursor;
	}

	// A capable card unless the host says otherwise.
	public static class SystemInfo
	{
		public static string graphicsDeviceName = "Stand-in Graphics Card";
		public static string graphicsDeviceVendor = "Stand-in";
		public static int graphicsMemorySize = 1024;
		public static bool supportsImageEffects = true;
		public static bool supportsRenderTextures = true;
	}
}
