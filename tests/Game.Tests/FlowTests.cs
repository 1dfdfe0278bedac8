// Jobs 1 to 5: logos, sign-in, title, animatic and the hub load screen, through the program's levels.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// Drives the game through its opening levels frame by frame in EngineHost and checks the loaded
/// level, the drawn screen text, log lines and textures. Each test begins with Session.Start,
/// either directly or through ToTitle or ToAnimatic, which also assert that they reached their
/// level. Buttons are clicked by their text and take two frames to act. Because EngineHost is
/// static and shared, any handler a test adds is removed before the test ends. Find and NoErrors
/// come from Session.
/// </summary>
public class FlowTests
{
	// A click fires in the next GUI pass; the pass after it draws the result.
	static void Click(string text) { EngineHost.Click(text); EngineHost.Frames(2); }

	/// <summary>
	/// The condition is checked before each frame, so one that is already true runs no frame. After
	/// seconds / frameTime frames the final assert turns a timeout into a failure instead of a
	/// hang.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / EngineHost.frameTime && !done(); i++) EngineHost.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// The extra frame lets the title draw once, so its button texts are on screen before a test
	/// reads or clicks them.
	/// </summary>
	static void ToTitle()
	{
		Session.Start();
		RunUntil(() => Application.loadedLevel == (int)Levels.Title, 5);
		EngineHost.Frame();
	}

	/// <summary>
	/// Play Game loads the Animatic within the two frames of the click.
	/// </summary>
	static void ToAnimatic()
	{
		ToTitle();
		Click("Play Game");
		Assert.Equal((int)Levels.Animatic, Application.loadedLevel);
	}

	[Fact]
	public void LogosFadeThenSignInHandsOverToTheTitle()
	{
		Session.Start();
		// Two seconds in, the first level is still shown and the partner logo is below half alpha.
		EngineHost.Seconds(2);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(((GUITexture)Find("PartnerLogo").GetComponent(typeof(GUITexture))).color.a < 0.5f);

		// Sign-in hands over to the title within 2 more seconds, so within 4 s of the start.
		RunUntil(() => Application.loadedLevel == (int)Levels.Title, 2);
		EngineHost.Frame();
		Assert.Contains("Log: Signed in as Guest", EngineHost.LogLines);
		// The exact order is the version line, Play Game, Log In, the login status, then the two
		// info buttons.
		Assert.Equal(new[] { "Version: 1.0, Score ID: 1", "Play Game", "Log In", "Not Logged In", "How to Play", "Credits" }, EngineHost.ScreenText);
		// Every global singleton made on the first level must still exist on the title.
		Assert.True(Global.instance && Messenger.instance && GlobalGame.use && GlobalGUI.instance && GlobalMouse.instance
			&& LoadingOverlay.instance && PerformanceManager.instance && ScoreKeeper.instance && Evvivan.instance && EvvivanAchievements.instance);
		NoErrors();
	}

	[Fact]
	public void FailedHardwareTestShowsTheRequirementsAndStops()
	{
		// The callback runs inside Session.Start. A reported 32 MB of graphics memory fails the
		// hardware test, so the game never leaves level 0.
		Session.Start(() => SystemInfo.graphicsMemorySize = 32);
		EngineHost.Seconds(6);
		Assert.Equal("System Requirements Not Met", EngineHost.ScreenText[0]);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void WebBuildAtAnUnlistedUrlStopsOnTheLogo()
	{
		Session.Start();
		// Both are set before the 6 s run, so the URL check on the logo level sees a web build at
		// a URL it does not accept. The game stays on level 0 and draws nothing.
		Evvivan.instance.isWebPlayer = true;
		Application.absoluteURL = "http://elsewhere.example/game";
		EngineHost.Seconds(6);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(EngineHost.ScreenText);
	}

	[Fact]
	public void LogInSignsOutThroughTheLoginLevelAndComesBack()
	{
		ToTitle();
		var levels = new List<int>();
		// Records the loaded level at each log line during the click. Both lines arrive while
		// level 1 is loaded, so sign-out and sign-in happen there before the title returns.
		Action<string> log = l => levels.Add(Application.loadedLevel);
		EngineHost.Logged += log;
		// The finally removes the handler even if the click throws, so it never fires in a later
		// test.
		try { Click("Log In"); }
		finally { EngineHost.Logged -= log; }
		Assert.Equal(new[] { 1, 1 }, levels);	// "Signed out", "Signed in as Guest"
		Assert.Equal(new[] { "Log: Signed out", "Log: Signed in as Guest" }, EngineHost.LogLines.Skip(EngineHost.LogLines.Count - 2));
		Assert.Equal((int)Levels.Title, Application.loadedLevel);
		// One frame for the title to redraw its buttons.
		EngineHost.Frame();
		Assert.Contains("Log In", EngineHost.ScreenText);
	}

	[Fact]
	public void HowToPlayAndCreditsGoBackToTheTitle()
	{
		ToTitle();
		// Fetched before the clicks so its background fields can be compared by reference with the
		// texture being shown.
		var title = (SceneTitle)UnityEngine.Object.FindObjectOfType(typeof(SceneTitle));
		Click("How to Play");
		Assert.Equal(new[] { "Version: 1.0, Score ID: 1", "Back to Title" }, EngineHost.ScreenText);
		Assert.Same(title.backgroundHowToPlay, title.background.texture);
		Click("Back to Title");
		Assert.Contains("Play Game", EngineHost.ScreenText);
		Assert.Same(title.backgroundTitle, title.background.texture);
		Click("Credits");
		Assert.Contains("Back to Title", EngineHost.ScreenText);
		Assert.Same(title.backgroundCredits, title.background.texture);
	}

	[Fact]
	public void AnimaticShowsItsSlidesInTurnAndEndsInHub1()
	{
		ToAnimatic();
		var animatic = (SceneAnimatic)UnityEngine.Object.FindObjectOfType(typeof(SceneAnimatic));
		EngineHost.Seconds(1.5f);
		Renderer slide = Find("Slide(Clone)").renderer;
		Assert.Equal(new[] { animatic.slides[0].caption }, EngineHost.ScreenText);
		// One and a half seconds in, the first slide has fully faded in. Its x, moving as -1 +
		// 2t/4, lies between -0.5 and 0 for t from 1 to 2 s.
		Assert.Equal(1, slide.material.color.a);	// faded in over the first second
		Assert.InRange(slide.transform.position.x, -0.5f, 0);	// moving from -1 to 1 over 4 s
		// By 3.5 s the second caption is shown while the first slide is still fading out.
		EngineHost.Seconds(2);
		Assert.Equal(new[] { animatic.slides[1].caption }, EngineHost.ScreenText);
		Assert.InRange(slide.material.color.a, 0.01f, 0.99f);	// the first one fades out

		// The rest of the animatic ends within 8 s and loads Hub1 with the loading overlay's
		// camera and graphic switched on.
		RunUntil(() => Application.loadedLevel == (int)Levels.Hub1, 8);
		Assert.True(LoadingOverlay.instance.camera.enabled && LoadingOverlay.instance.graphic.enabled);
		NoErrors();
	}

	[Fact]
	public void ClickSkipsTheAnimatic()
	{
		ToAnimatic();
		// The click comes in the last slide's fade-out, whose end then starts nothing more.
		EngineHost.Seconds(6.5f);
		EngineHost.Mouse(true);
		EngineHost.Frames(2);
		Assert.Equal((int)Levels.Hub1, Application.loadedLevel);
		GameLevel hub = GameLevel.instance;
		// Two more frames keep the same GameLevel, which shows that the end of the fade-out did
		// not load Hub1 a second time.
		EngineHost.Frames(2);
		Assert.Same(hub, GameLevel.instance);
		Assert.True(LoadingOverlay.instance.graphic.enabled);
		Assert.Equal(GlobalGame.use.hubList[0], GlobalGame.use.currentHub);
		NoErrors();
	}

	[Fact]
	public void HubLoadShowsProgressAndHintsUntilTheHubHasStreamedIn()
	{
		// The levels after 0 stream in 3 s each, so Hub2 (level 6) is in at 18 s and the flow
		// goes through the hub load screen.
		Session.Start(() => EngineHost.streamSeconds = 3);
		// FlowHub is started directly on GlobalGame, skipping the title, and is sent to the hub
		// load screen because Hub2 is not in yet.
		GlobalGame.use.StartCoroutine(GlobalGame.use.FlowHub(Hubs.Hub2));
		EngineHost.Frames(2);
		Assert.Equal((int)Levels.HubLoad, Application.loadedLevel);
		var hints = ((SceneHubLoad)UnityEngine.Object.FindObjectOfType(typeof(SceneHubLoad))).hints;
		Assert.Equal("Downloading \"Hub2\" ... 0.00%", EngineHost.ScreenText[0]);
		var shown = new HashSet<string>();
		// Samples the hint line every 1.5 s for 15 s. Every hint shown must come from the scene's
		// list, and more than one must appear.
		for (int i = 0; i < 10; i++) { shown.Add(EngineHost.ScreenText[1]); EngineHost.Seconds(1.5f); }
		Assert.Subset(new HashSet<string>(hints), shown);
		Assert.True(shown.Count > 1);
		Assert.Equal("Downloading \"Hub2\" ... 1.33%", EngineHost.ScreenText[0]);	// 15.04 s

		// About 18 s have now passed, Hub2 has streamed in, and the screen offers Play Level.
		EngineHost.Seconds(3);
		Assert.Equal("Play Level", EngineHost.ScreenText[0]);
		Click("Play Level");
		Assert.Equal((int)Levels.Hub2, Application.loadedLevel);
		Assert.True(LoadingOverlay.instance.graphic.enabled);
		NoErrors();
	}
}
