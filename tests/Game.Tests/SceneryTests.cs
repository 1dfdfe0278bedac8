// Hub1's rendering, moving scenery, performance settings and debug tools (jobs 25 to 28).
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Session;

public class SceneryTests
{
	// Degrees turned from one angle to the next, 0 to 360.
	static float Turned(float from, float to) { return ((to - from) % 360 + 360) % 360; }

	// Records, for each camera that draws its object, the material the object wears then.
	class Seen : MonoBehaviour
	{
		public List<string> seen = new List<string>();
		void OnWillRenderObject() { seen.Add(Camera.current.name + ":" + renderer.sharedMaterial.name); }
	}

	[Fact]
	public void CameraScriptsFollowTheDimensionAndTime()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Seconds(0.6f);
		RGBCam rgb = RGBCam.instance;
		GameObject glowCam = Find("GlowCam");
		Component[] glows = glowCam.GetComponentsInChildren(typeof(GenerateGlow));
		// No game script makes anything glow; the sign glows through GlowManager's own call.
		GlowManager.instance.EnableGlow(Find("Sign").renderer);
		Seen body = Find("Body").AddComponent(typeof(Seen)) as Seen, sign = Find("Sign").AddComponent(typeof(Seen)) as Seen;
		EngineHost.Frames(2);

		// Red: the merge shows red, its waves move with the time; only the red glow is made.
		float t = Time.time;
		Assert.Equal(0, rgb.RGBMat.GetFloat("_ActiveFade"));
		Assert.Contains("_Distortion=" + new Vector4(4, 3, t * 0.5f, t * 0.25f), EngineHost.Show(rgb.gameObject));
		Assert.True(((GenerateGlow)glows[0]).glowMap.IsCreated());
		Assert.False(((GenerateGlow)glows[1]).glowMap.IsCreated());
		Assert.Equal(1000, Find("GreenCam").GetComponent<GreenCam>().outputRT.width);
		Assert.True(Find("BackgroundCam").GetComponent<BackgroundRT>().outputRT.IsCreated());

		// The bronto wears its dream material for the red camera only; the glow camera sees the
		// sign alone, in the glow material.
		Assert.Equal(new[] { "Main Camera:BrontoPretty", "RedCam:BrontoDream", "BlueCam:BrontoPretty", "RGBCam:BrontoPretty",
			"GUICam:BrontoPretty", "GreenCam:BrontoPretty", "BackgroundCam:BrontoPretty" }, body.seen.GetRange(body.seen.Count - 7, 7));
		Assert.Contains("GlowCam:Glow", sign.seen);
		Assert.Equal("Sign (Instance)", Find("Sign").renderer.sharedMaterial.name);
		Assert.False(Find("CubeDeath").renderer.enabled);

		EngineHost.Touch(Find("BrontoTrigger"), Find("PortalOneWay"));
		EngineHost.Seconds(1.1f);
		Assert.Equal(1, rgb.RGBMat.GetFloat("_ActiveFade"));
		Assert.True(((GenerateGlow)glows[1]).glowMap.IsCreated());
		Assert.Contains("glowMat=BlueGlowMerge {_Color=RGBA(1.000, 1.000, 1.000, 1.000); _GlowTex=BlueGlowMap}", EngineHost.Show(glowCam));
		NoErrors();
	}

	[Fact]
	public void SceneryMovesAtItsRates()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Hold("Thrust");
		EngineHost.Seconds(2);
		Transform rock = Find("FloatingRock").transform, windmill = Find("Windmill").transform, pinwheel = Find("Pinwheel").transform;
		float t0 = Time.time, y0 = rock.position.y, turn0 = windmill.eulerAngles.z, spin0 = pinwheel.eulerAngles.y;
		EngineHost.Seconds(1);
		// Bobbing 2 up and down every 4 s; 45 degrees a second; 100 a second at full thrust.
		Assert.Equal(2 * (Mathf.Sin(Mathf.PI / 2 * Time.time) - Mathf.Sin(Mathf.PI / 2 * t0)), rock.position.y - y0, 3);
		Assert.Equal(45, Turned(turn0, windmill.eulerAngles.z), 2);
		Assert.Equal(100, Turned(spin0, pinwheel.eulerAngles.y), 2);
		Assert.Equal(new Vector2(0, -0.5f * Time.time), Find("Waterfall").renderer.sharedMaterial.mainTextureOffset);
		// The sign turns about its upright only, its back to RGBCam at the main camera.
		Transform sign = Find("Sign").transform;
		Vector3 to = Camera.main.transform.position - sign.position;
		Assert.True(Vector3.Angle(-sign.forward, new Vector3(to.x, 0, to.z)) < 0.1f && sign.up == Vector3.up);
		Assert.Equal(250, Find("DustMimic").particleEmitter.particles.Length);
		Assert.Equal(Find("DustParticles").particleEmitter.particles[7].position, Find("DustMimic").particleEmitter.particles[7].position);

		// The mission bar has slid in under the GUI camera and shows its text.
		Transform bar = Find("MissionScoreDisplay").transform;
		Assert.Same(GUICam.instance.transform, bar.parent);
		Assert.Equal(new Vector3(4.55f, -3.6f, 2), bar.localPosition);
		Assert.Contains("Hub 1", EngineHost.ScreenText);
		// Near its start with no mission running, each mission's name pops up.
		Assert.Contains("RING RUN", EngineHost.ScreenText);

		// The star waits 5 s from the level's start, then flies from upward to level for 3 s.
		ParticleEmitter star = Find("ShootingStar").particleEmitter;
		Assert.False(star.emit);
		EngineHost.Seconds(2);
		Assert.True(star.emit);
		Assert.True(star.transform.forward.y > 0.9f);
		EngineHost.Seconds(3);
		Assert.False(star.emit);
		Assert.InRange(star.transform.forward.y, 0, 0.1f);

		// The pointer: the real one while the cursor is free, the virtual one, moved by the mouse
		// axes, while it is locked; escape frees it.
		GlobalMouse mouse = GlobalMouse.instance;
		EngineHost.SetMousePosition(new Vector3(300, 200, 0));
		EngineHost.Frame();
		Assert.Equal(new Vector3(300, 200, 0), mouse.mousePosition);
		Screen.lockCursor = true;
		EngineHost.SetAxis("Mouse X", 50);
		EngineHost.Frames(2);
		Assert.True((mouse.mousePosition - new Vector3(0.7f, 0.5f, 0)).magnitude < 0.001f);
		Assert.True(mouse.guiTexture.enabled);
		EngineHost.Press("escape");
		EngineHost.Frame();
		Assert.Equal(new Vector3(300, 200, 0), mouse.mousePosition);
		Assert.False(mouse.guiTexture.enabled);
		Assert.Contains("Log: Unlocking cursor", EngineHost.LogLines);
		NoErrors();
	}

	[Fact]
	public void FarClipsStepWithTheFrameRateAndSlowCardsGetTheLowSettings()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Seconds(0.6f);
		PerformanceManager perf = PerformanceManager.instance;
		Camera red = RedCam.instance.camera, blue = BlueCam.instance.camera;
		MaterialPerCamera body = GameLevel.instance.bronto.dreamRenderer;
		perf.autoChangeSettings = true;
		perf.updateGraphicsTimeStep = 0.5f;
		EngineHost.frameTime = 0.1f;
		System.Func<string> settings = () => red.farClipPlane + " " + blue.farClipPlane + " " + body.cameraMaterialPairs[1].material.name + " " + DreamOverlay.instance.disableDreamOverlay;

		// Below 15 frames a second, one step each check: the secondary (blue) camera's far clip
		// first, then the primary's, the bronto's material, the blur.
		EngineHost.Seconds(4.7f);
		Assert.Equal(10, FPS.instance.fps, 3);
		Assert.Equal("1000 450 BrontoPretty False", settings());
		EngineHost.Seconds(9);
		Assert.Equal("500 200 BrontoUgly True", settings());
		// Above 25 they come back, the primary's first.
		EngineHost.frameTime = 0.02f;
		EngineHost.Seconds(2);
		Assert.InRange(red.farClipPlane, 550, 950);
		Assert.Equal(200, blue.farClipPlane);
		EngineHost.Seconds(8.5f);
		Assert.Equal("1000 500 BrontoPretty False", settings());
		NoErrors();

		// A slow card: the low far clips, swapped by the dimension, no blur or edges, no star.
		Session.ToHub(Hubs.Hub1, () => { SystemInfo.graphicsDeviceVendor = "Intel"; SystemInfo.graphicsDeviceName = "Intel GMA 950"; });
		EngineHost.Seconds(0.6f);
		Assert.Contains("Log: Slow Intel Card Detected", EngineHost.LogLines);
		Assert.Equal((500f, 200f), (RedCam.instance.camera.farClipPlane, BlueCam.instance.camera.farClipPlane));
		Assert.True(DreamOverlay.instance.disableDreamOverlay && RGBCam.instance.disableEdgeDetection);
		Assert.Null(Find("ShootingStar"));
		EngineHost.Touch(Find("BrontoTrigger"), Find("PortalOneWay"));
		EngineHost.Seconds(1.1f);
		Assert.Equal((200f, 500f), (RedCam.instance.camera.farClipPlane, BlueCam.instance.camera.farClipPlane));
		NoErrors();
	}

	[Fact]
	public void DebugShowsWatchesAndItsKeysChangeTheActiveMission()
	{
		// In the editor "e" turns debug on: the watched values show, "[1]" prints the profile.
		Session.ToHub(Hubs.Hub1, () => Application.isEditor = true);
		EngineHost.Press("e");
		EngineHost.Frames(2);
		Assert.Contains("Bronto Alive: 1", EngineHost.ScreenText);
		EngineHost.Press("[1]");
		EngineHost.Frame();
		Assert.Contains("Log: Profile Guest (offline)", EngineHost.LogLines);

		// Test Flight started from its start trigger; J J K add 500, L L ; add 2 s.
		Mission mission = Play(5);
		Assert.Equal("15", mission.missionID);
		int score = mission.info.thisRecord.score;
		float time = mission.missionTimer;
		foreach (string key in new[] { "j", "j", "k", "l", "l", ";" }) { EngineHost.Press(key); EngineHost.Frames(2); }
		Assert.Equal(score + 500, mission.info.thisRecord.score);
		Assert.Equal(time + 2 + 12 * 0.02f, mission.missionTimer, 3);
		Assert.Contains("Score Mod: 500", EngineHost.ScreenText);
		Assert.Contains("Time Mod: 2", EngineHost.ScreenText);
		Assert.Contains(string.Format("Time: {0:0.000}\nRaw Score: {1:000}\n", mission.missionTimer, mission.info.thisRecord.rawScore), EngineHost.ScreenText);

		// "'" ends it, completed.
		EngineHost.Press("'");
		EngineHost.Seconds(1);
		Assert.Null(GameLevel.instance.activeMission);
		NoErrors();
	}
}
