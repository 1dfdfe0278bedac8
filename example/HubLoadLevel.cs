// Level 2 (HubLoad): the hub's loading screen with its hints.
using Make = Example.Build;

namespace Example
{
	public static class HubLoadLevel
	{
		/// <summary>
		/// Registered as level 2 in GameLevels.Register, this builds the level's one object, a
		/// SceneHubLoad, and gives it a skin and its hint texts.
		/// </summary>
		public static void Build()
		{
			var hubLoad = Make.Add<SceneHubLoad>(Make.Object("SceneHubLoad"));
			hubLoad.skinLoad = Make.Skin("LoadSkin");
			hubLoad.hints = new string[] {
				"Hold Thrust to fly up.",
				"Press B for a burst of speed.",
				"Fly through a portal to change dimension.",
				"Land on a mission pad to start a mission.",
			};
		}
	}
}
