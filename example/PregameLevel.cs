// Level 0 (Pregame): the objects that persist through every level, and the logos.
using System;
using System.IO;
using UnityEngine;
using Make = Example.Build;

namespace Example
{
	public static class PregameLevel
	{
		public static void Build()
		{
			// The services whose scripts do not keep themselves sit with Global, which does.
			var global = Make.Object("Global");
			var main = Make.Add<Global>(global);
			main.defaultSkin = Make.Skin("DefaultSkin");
			main.levelTitle = "";	// the title and game flows go through GlobalGame
			main.levelGame = "";
			Make.Add<Messenger>(global);
			var game = Make.Add<GlobalGame>(global);
			game.hubList = new DataHubLevel[] {
				new DataHubLevel { levelID = (int)Levels.Hub1, name = "Hub1", databaseID = 1, achievementSilver = 31, achievementGold = 32 },
				new DataHubLevel { levelID = (int)Levels.Hub2, name = "Hub2", databaseID = 2, achievementSilver = 33, achievementGold = 34 },
			};
			Make.Add<GlobalGUI>(global);
			Make.Add<PerformanceManager>(global).hardwareTestShader = Shader.Find("Hidden/HardwareTest");
			Make.Add<ScoreKeeper>(global);
			Make.Add<Evvivan>(global);
			Make.Add<EvvivanAchievements>(global);
			// The fruit count and other banners.
			var banner = Make.Object("TextOverlay");
			Make.Add<TextOverlay>(banner).overlaySkin = Make.Skin("OverlaySkin");
			game.prefabTextOverlay = Make.Prefab(banner).GetComponent<TextOverlay>();

			// The songs, read from the Music folder beside the program; heard in red only.
			var music = Make.Object("GlobalMusic");
			Make.Add<GlobalMusic>(music).downloadPath = new string[] {
				Path.Combine(AppContext.BaseDirectory, "Music", "SongA.ogg"),
				Path.Combine(AppContext.BaseDirectory, "Music", "SongB.ogg") };
			Make.Add<MusicLogic>(music);

			// The virtual pointer, shown while the cursor is locked.
			var mouse = Make.Object("GlobalMouse");
			GuiTexture(mouse, "Pointer").enabled = false;
			Make.Add<GlobalMouse>(mouse);

			// Hidden until a hub loads.
			var overlay = Make.Object("LoadingOverlay");
			Make.Add<Camera>(overlay).enabled = false;
			var graphic = GuiTexture(overlay, "Loading");
			graphic.enabled = false;
			Make.Add<LoadingOverlay>(overlay).graphic = graphic;

			var logos = Make.Object("SceneLogos");
			var scene = Make.Add<SceneLogos>(logos);
			scene.logoPartner = GuiTexture(Make.Object("PartnerLogo", logos.transform), "PartnerLogo");
			scene.logoEvnerix = GuiTexture(Make.Object("StudioLogo", logos.transform), "StudioLogo");
		}

		// A GUITexture showing a blank texture of that name.
		static GUITexture GuiTexture(GameObject go, string textureName)
		{
			var graphic = Make.Add<GUITexture>(go);
			graphic.texture = Make.Texture(textureName);
			return graphic;
		}
	}
}
