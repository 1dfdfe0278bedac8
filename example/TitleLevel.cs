// Level 3 (Title): the title menu over its background.
using UnityEngine;
using Make = Example.Build;

namespace Example
{
	/// <summary>
	/// Builds the title scene as one object holding a SceneTitle. The SceneTitle gets its skin, the
	/// Animatic as the level it starts, and its title, credits and how-to-play backgrounds. A
	/// GUITexture on the same object starts out showing the title background.
	/// </summary>
	public static class TitleLevel
	{
		public static void Build()
		{
			var go = Make.Object("SceneTitle");
			var title = Make.Add<SceneTitle>(go);
			title.titleSkin = Make.Skin("TitleSkin");
			title.gameLevelIndex = (int)Levels.Animatic;
			title.backgroundTitle = Make.Texture("TitleBackground");
			title.backgroundCredits = Make.Texture("CreditsBackground");
			title.backgroundHowToPlay = Make.Texture("HowToPlayBackground");
			title.background = Make.Add<GUITexture>(go);
			title.background.texture = title.backgroundTitle;
		}
	}
}
