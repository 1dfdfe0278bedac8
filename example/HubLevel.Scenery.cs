// Hub1's scenery: the glow, green and background cameras beside the dimension cameras, moving
// scenery, the mission bar, and the debug tools.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		static void Scenery()
		{
			Rendering();
			MovingScenery();

			// The level's mission bar slides in under the GUI camera and fades its text in.
			Build.Add<MissionScoreDisplay>(Build.Object("MissionScoreDisplay")).text = "Hub 1";

			// Debug keys for the active mission (with Global's debug on) and its time and raw score.
			GameObject debug = Build.Object("MissionDebug");
			Build.Add<CustomMissionTest>(debug).timeStep = 2;
			Build.Add<MissionDataDisplay>(debug);
		}

		// More cameras following the main one, as the dimension cameras do. The glow camera draws
		// only the glowing objects (GlowManager); each GenerateGlow, in its own dimension, blurs
		// that into its glow map and lays it over its dimension's image, which RGBCam then merges
		// with the green camera's image and the background.
		static void Rendering()
		{
			Transform main = EngineHost.Find("Main Camera").transform;
			RGBCam rgb = EngineHost.Find("RGBCam").GetComponent<RGBCam>();
			// The merge shader's wave values, which RGBCam packs with the time.
			rgb.RGBMat.SetFloat("_xFreq", 4);
			rgb.RGBMat.SetFloat("_yFreq", 3);
			rgb.RGBMat.SetFloat("_xTime", 0.5f);
			rgb.RGBMat.SetFloat("_yTime", 0.25f);

			GenerateGlow red = DimensionCamera<GenerateGlow>("GlowCam", main);
			Build.Add<GlowManager>(red.gameObject).glowMaterial = Build.Material("Glow", Color.white);
			GenerateGlow blue = Build.Add<GenerateGlow>(red.gameObject);
			rgb.redRT = Glow(red, Dimensions.red, rgb.redRT);
			rgb.blueRT = Glow(blue, Dimensions.blue, rgb.blueRT);

			GreenCam green = DimensionCamera<GreenCam>("GreenCam", main);
			green.inputRT = Target("GreenInput");
			green.outputRT = Target("GreenOutput");
			rgb.RGBMat.SetTexture("_GreenTex", green.outputRT);

			BackgroundRT background = DimensionCamera<BackgroundRT>("BackgroundCam", main);
			background.outputRT = Target("Background");
			rgb.RGBMat.SetTexture("_BackgroundTex", background.outputRT);
		}

		// The glowing image of one dimension, from that dimension's image.
		static RenderTexture Glow(GenerateGlow glow, Dimensions dimension, RenderTexture image)
		{
			string name = dimension == Dimensions.red ? "Red" : "Blue";
			glow.dimension = dimension;
			glow.glowMap = Target(name + "GlowMap");
			glow.glowMat = Build.Material(name + "GlowMerge", Color.white);
			glow.blurMat = Build.Material("GlowBlur", Color.white);
			glow.inputRT = image;
			glow.outputRT = Target(name + "Glow");
			return glow.outputRT;
		}

		// A rock that bobs, a windmill that turns, a pinwheel that the jetpack's thrust spins, a
		// scrolling waterfall, a shooting star (left out on slow cards), a sign that faces RGBCam
		// and a second dust cloud copying the first.
		static void MovingScenery()
		{
			AxisOscillation bob = Build.Add<AxisOscillation>(Shape("FloatingRock", null, Build.Material("Rock", Color.gray)).gameObject);
			bob.transform.position = new Vector3(10, 15, 30);
			bob.axis = Vector3.up;
			bob.amplitude = 2;
			bob.period = 4;

			Build.Add<AxisRotation>(Build.Object("Windmill", null, new Vector3(-10, 25, 30))).angularFrequency = 45;
			Build.Add<InputDrivenRotation>(Build.Object("Pinwheel", null, new Vector3(5, 22, 5)));

			Renderer water = Shape("Waterfall", null, Build.Material("Water", Color.white));
			water.transform.position = new Vector3(-30, 10, 30);
			Build.Add<TextureScroll>(water.gameObject).scrollSpeed = new Vector2(0, -0.5f);

			ParticleEmitter star = Emitter("ShootingStar", null, Build.Material("Star", Color.white));
			star.transform.position = new Vector3(0, 150, 100);
			star.emit = false;
			Build.Add<ShootingStar>(star.gameObject);
			Build.Add<KillOnSlowHardware>(star.gameObject);

			Build.Add<CameraFacingBillboard>(Shape("Sign", null, Build.Material("Sign", Color.white)).gameObject).transform.position = new Vector3(10, 5, 10);

			ParticleEmitter mimic = Emitter("DustMimic", null, Build.Material("DustDeath", Color.blue));
			Build.Add<ParticleMimic>(mimic.gameObject).target = EngineHost.Find("DustParticles").particleEmitter;
		}
	}
}
