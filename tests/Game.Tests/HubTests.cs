// The hub jobs through Hub1 as the game reaches it: level start, flying, knocks, dimension
// change and radar.
using UnityEngine;
using Xunit;
using static Session;

public class HubTests
{
	[Fact]
	public void LevelStartSpawnsTheBrontoAndFollowsIt()
	{
		Session.ToHub(Hubs.Hub1);
		GameLevel level = GameLevel.instance;
		Bronto bronto = level.bronto;
		Assert.Equal(5, GlobalGame.use.currentHub.levelID);
		Assert.Equal(new Vector3(0, 20, 0), bronto.transform.position);
		Assert.True(LoadingOverlay.instance.graphic.enabled);

		EngineHost.Seconds(0.6f);
		Assert.False(LoadingOverlay.instance.graphic.enabled);
		Assert.Same(level.brontoAnimator.transform, bronto.mimicPose.otherRoot);
		Assert.True(level.brontoAnimator.animation["swimming"].enabled);
		var shadow = (MimicTransform)Object.FindObjectOfType(typeof(MimicTransform));
		Assert.Equal(bronto.transform.position, shadow.transform.position);
		Assert.Equal(Color.red, level.RGBObjectShared.color);
		Assert.Equal(Color.blue, level.RGBParticle.GetColor("_TintColor"));
		Assert.Equal(new Color(0, 0, 1, 0), level.RGBObjectDeath.color);

		// The camera sits behind and above its target; dust and radar go with the bronto.
		Assert.Same(bronto.cameraTarget.transform, CameraControl.instance.target);
		Vector3 behind = CameraControl.instance.transform.position - bronto.cameraTarget.transform.position;
		Assert.InRange(behind.z, -9f, -4f);
		Assert.InRange(behind.y, 1f, 8f);
		Assert.Same(bronto.transform, Find("DustParticles").transform.parent);
		Assert.Equal(250, Find("DustParticles").particleEmitter.particles.Length);
		Assert.Same(bronto.jetpack.transform, RadarDisplay.instance.centerTransform);
		NoErrors();
	}

	[Fact]
	public void ThrustTurnAndTiltFlyTheBronto()
	{
		Session.ToHub(Hubs.Hub1);
		Bronto bronto = GameLevel.instance.bronto;
		Jetpack jet = bronto.jetpack;
		EngineHost.Hold("Thrust");
		EngineHost.Seconds(2);
		Assert.True(bronto.transform.position.y > 20.5f);
		Assert.True(jet.speedVertical > 1);
		Assert.Equal(1, jet.forceInput);
		Assert.Equal(60, jet.GetComponent<JetpackParticles>().leftJetpackEmitter.minEmission);
		Assert.Equal(0.6f + 0.8f * 0.9f / 1.1f, bronto.audio.pitch, 4);
		// Flying: the swimming motion alone; the neck at a quarter of its 0.8 of spring 40.
		Assert.Equal(1, bronto.motionManager.motions[0].strength);
		ConfigurableJoint neck = bronto.motionManager.jointStrength[0].joint.jointC;
		Assert.Equal(8, neck.slerpDrive.positionSpring, 3);
		// The joint is driven to the animated copy's pose (its neck pitched -15).
		Assert.Equal(15, neck.targetRotation.eulerAngles.x, 2);

		EngineHost.SetAxis("Horizontal", 1);
		EngineHost.SetAxis("Vertical", 1);
		EngineHost.Seconds(2);
		float heading = bronto.transform.eulerAngles.y;
		Assert.InRange(heading, 30f, 330f);
		// Slow flight is damped little, as dampening grows with the planar speed.
		Assert.True(jet.speedForward > 1 && jet.speedPlanar > 3.5f);
		// The camera turns after it, lagging; held mouse orbits it.
		Assert.InRange(Camera.main.transform.eulerAngles.y, 30f, heading);
		EngineHost.Mouse(true);
		EngineHost.Frame();
		Assert.Equal(CameraState.FreeOrbit, CameraControl.instance.state);
		EngineHost.Mouse(false);
		EngineHost.Frame();
		Assert.Equal(CameraState.LockedHorizontalVariableVertical, CameraControl.instance.state);

		float before = jet.speed;
		EngineHost.Press("b");
		EngineHost.Seconds(0.5f);
		Assert.True(jet.speed > before + 10);
		Assert.True(Camera.main.fieldOfView > 60);

		EngineHost.Hold("z");
		EngineHost.Frames(2);
		Assert.Equal(0, bronto.alive);
		Assert.Equal(0, neck.slerpDrive.positionSpring);
		EngineHost.Release("z");
		EngineHost.Frames(2);
		Assert.Equal(1, bronto.alive);

		// On the ground for over 2.5 s, tilted forward: walking takes over from flying.
		EngineHost.Touch(Find("FootLeft"), Find("Ground"), 1);
		EngineHost.Seconds(2.6f);
		Assert.Equal(1, bronto.motionManager.motions[3].strength);
		Assert.Equal(0, bronto.motionManager.motions[0].strength);
		NoErrors();
	}

	[Fact]
	public void NearTheGroundTheLandingMotionBlendsIn()
	{
		Session.ToHub(Hubs.Hub1);
		Bronto bronto = GameLevel.instance.bronto;
		// 6 above the ground's top, still: halfway from 10 to 2, eased to 1 - sin 45°.
		bronto.transform.position = new Vector3(0, 6, 0);
		EngineHost.Frame();
		Assert.True(bronto.landingAnimator.downRay);
		Assert.Equal(6, bronto.landingAnimator.downRayHit.distance, 3);
		Assert.Equal(1 - Mathf.Sin(Mathf.PI / 4), bronto.motionManager.motions[1].strength, 3);
		NoErrors();
	}

	[Fact]
	public void KnocksShakeTheCameraAndStunTheBronto()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Seconds(0.6f);
		GameLevel level = GameLevel.instance;
		Bronto bronto = level.bronto;

		// Feet on the ground: one summed hit after the 7-step window.
		EngineHost.Touch(Find("FootLeft"), Find("Ground"), 8);
		EngineHost.Frames(8);
		var shake = Camera.main.GetComponent<ShakeObject>();
		Assert.Equal(1.5f, shake.strength);
		EngineHost.Part(Find("FootLeft"), Find("Ground"));
		EngineHost.Seconds(1);
		Assert.Null(Camera.main.GetComponent<ShakeObject>());
		Assert.Equal(1, bronto.alive);

		// Two head hits of 30 in one window sum to 60: a 4 s stun, the colour effect for 0.7 of
		// it. The window counts from the first hit.
		EngineHost.Touch(Find("Head"), Find("Wall"), 30);
		EngineHost.Frames(3);
		EngineHost.Part(Find("Head"), Find("Wall"));
		EngineHost.Touch(Find("Head"), Find("Wall"), 30);
		EngineHost.Frames(4);
		Assert.Equal(Color.red, level.RGBObjectShared.color);
		EngineHost.Frames(2);
		Assert.Equal(0, bronto.alive);
		Assert.Equal(0.3f, bronto.rigidbody.drag, 4);
		Assert.InRange(level.RGBObjectShared.color.b, 0.3f, 0.36f);
		Assert.InRange(RGBCam.instance.camera.backgroundColor.b, 0.45f, 0.5f);
		EngineHost.Part(Find("Head"), Find("Wall"));
		EngineHost.Seconds(2.6f);
		Assert.True(level.RGBObjectShared.color.b > 0);
		EngineHost.Seconds(0.3f);
		Assert.Equal(Color.red, level.RGBObjectShared.color);
		Assert.Equal(Color.red, RGBCam.instance.camera.backgroundColor);
		Assert.Equal(0, bronto.alive);
		EngineHost.Seconds(1.1f);
		Assert.Equal(1, bronto.alive);
		Assert.Equal(1, bronto.rigidbody.drag);
		Assert.Contains("Log: Achievement earned: 36", EngineHost.LogLines);
		NoErrors();
	}

	[Fact]
	public void PortalsFlipTheDimensionForEveryListener()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Seconds(0.6f);
		GameLevel level = GameLevel.instance;
		GameObject trigger = Find("BrontoTrigger"), oneWay = Find("PortalOneWay"), twoWay = Find("Portal");

		// The one-way portal works from red.
		EngineHost.Touch(trigger, oneWay);
		EngineHost.Seconds(1.1f);
		Assert.Equal(Dimensions.blue, level.activeDimension);
		Assert.Equal(Color.blue, level.RGBObjectShared.color);
		Assert.Equal(Color.blue, RGBCam.instance.camera.backgroundColor);
		var swap = Find("DreamTree").GetComponent<MaterialSwap>();
		Assert.Same(swap.deathMaterial, swap.renderer.sharedMaterial);
		Assert.Equal("PlantDeathAlpha", Find("DreamPlant").renderer.sharedMaterial.mainTexture.name);
		Assert.Equal(17, Find("BrontoShadow(Clone)").layer);
		Assert.Equal(0, Find("CameraBlock").layer);
		Assert.Equal(17, Find("DustParticles").layer);
		Assert.Equal(11, Find("Allosaurus").layer);
		Assert.Equal(0, GlobalMusic.instance.audio.volume);
		Assert.Equal("JetRed", Find("FlameLeft").renderer.sharedMaterial.name);
		Assert.True(Find("CubeDeath").renderer.enabled && !Find("CubeDream").renderer.enabled);
		Assert.Equal(20, Find("RadarParticles").particleEmitter.particles.Length);
		Assert.Equal(1000, BlueCam.instance.camera.farClipPlane);
		Assert.Equal(500, RedCam.instance.camera.farClipPlane);
		Assert.False(oneWay.renderer.enabled);

		// From blue it refuses; the two-way portal goes back.
		EngineHost.Part(trigger, oneWay);
		EngineHost.Touch(trigger, oneWay);
		EngineHost.Frames(2);
		Assert.Equal(Dimensions.blue, level.activeDimension);
		EngineHost.Touch(trigger, twoWay);
		EngineHost.Seconds(1);
		Assert.Equal(Dimensions.red, level.activeDimension);
		Assert.Equal(2, Find("CameraBlock").layer);
		Assert.True(oneWay.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void EachHubLoadRunsOneSettingsLoop()
	{
		// Automatic settings: at 50 frames a second the hub loaded again keeps its far clips.
		Session.ToHub(Hubs.Hub1);
		PerformanceManager.instance.autoChangeSettings = true;
		Application.LoadLevel(5);
		EngineHost.Seconds(1);
		Assert.Equal(500, BlueCam.instance.camera.farClipPlane);
		// At 10, loaded once more: one step down at once and one every 5 s, by a single loop.
		EngineHost.frameTime = 0.1f;
		Application.LoadLevel(5);
		EngineHost.Seconds(10.5f);
		Assert.Equal(350, BlueCam.instance.camera.farClipPlane);
		NoErrors();
	}

	[Fact]
	public void RadarPlacesBlipsAroundTheBrontoWithHeightArrows()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Frames(2);
		RadarDisplay radar = RadarDisplay.instance;
		RadarObject start = Find("StartMarker").GetComponent<RadarObject>();
		RadarObject objective = Find("ObjectiveMarker").GetComponent<RadarObject>();

		// The start is 30 to the right and far above, the objective 40 ahead and far below.
		Vector3 centre = radar.transform.position;
		Assert.True((start.arrowBlip.transform.parent.position - (centre + new Vector3(0.15f, 0.1f, 0))).magnitude < 0.001f);
		Assert.True((objective.arrowBlip.transform.parent.position - (centre + new Vector3(0, 0.1f, 0.2f))).magnitude < 0.001f);
		Assert.Same(radar.upArrow, start.arrowBlip.sharedMaterial);
		Assert.Same(radar.downArrow, objective.arrowBlip.sharedMaterial);
		Assert.Same(start.blipMaterial, start.arrowBlip.transform.parent.renderer.sharedMaterial);
		NoErrors();
	}
}
