// The hub levels (5 Hub1, 6 Hub2) as their level files hold them: the spawn, the level manager
// with the bronto and mission prefabs, the cameras, the GUI pieces, the dust and sounds, and in
// Hub1 the portals, the dimension objects, the radar markers and the rest of its world. One method
// per area.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		public static void BuildHub1()
		{
			GameLevel level = Common();
			Portals();
			DimensionObjects();
			RadarMarkers(level);
			Missions(level);
			World(level);
			Scenery();
		}

		// A smaller copy: what any hub needs to spawn and fly, and one mission.
		public static void BuildHub2()
		{
			Common();
			SkyRings();
		}

		static GameLevel Common()
		{
			Placements();
			GameLevel level = Managers();
			Cameras(level);
			Dust();
			Sounds();
			return level;
		}

		// Where the bronto starts, the ground (land layer, its top at height 0 under the whole hub)
		// and a wall to knock into.
		static void Placements()
		{
			Build.Object("BrontoSpawn", null, new Vector3(0, 20, 0)).tag = "BrontoSpawn";
			GameObject ground = Build.Object("Ground", null, new Vector3(0, -0.5f, 0));
			ground.transform.localScale = new Vector3(250, 1, 250);
			ground.layer = Layers.Land;
			Build.Add<Collider>(ground);
			Build.Add<Collider>(Build.Object("Wall", null, new Vector3(0, 20, 12)));
		}

		static GameLevel Managers()
		{
			GameLevel level = Build.Add<GameLevel>(Build.Object("GameLevel"));
			level.allRed = Build.Material("AllRed", Color.red);
			level.allBlue = Build.Material("AllBlue", Color.blue);
			level.RGBObjectShared = Build.Material("RGBObjectShared", Color.white);
			level.RGBObjectDream = Build.Material("RGBObjectDream", Color.white);
			level.RGBObjectDeath = Build.Material("RGBObjectDeath", Color.white);
			level.RGBParticle = Build.Material("RGBParticle", Color.white);
			level.expertBlip = Build.Material("ExpertBlip", Color.yellow);
			level.normalBlip = Build.Material("NormalBlip", Color.gray);
			level.nottriedBlip = Build.Material("NotTriedBlip", Color.white);
			level.prettyMaterial = Build.Material("BrontoPretty", Color.white);
			level.uglyMaterial = Build.Material("BrontoUgly", Color.gray);
			level.dreamSkin = Build.Skin("DreamSkin");
			level.deadSkin = Build.Skin("DeadSkin");
			level.brontoPrefab = BrontoPrefab(level);
			level.brontoAnimationPrefab = AnimatorPrefab();
			level.brontoShadowPrefab = ShadowPrefab();

			MissionPrefabs(level, Build.Add<MissionManager>(Build.Object("MissionManager")));
			Build.Add<Popup>(Build.Object("Popup"));	// the missions' names near their starts
			Build.Add<FPS>(Build.Object("FPS"));
			return level;
		}

		// The main camera follows the bronto; the red and blue cameras follow it with lag and
		// render the two dimensions, which RGBCam (at the main camera) merges. The GUI camera shows
		// the cube and radar.
		static void Cameras(GameLevel level)
		{
			GameObject main = Build.Object("Main Camera");
			main.tag = "MainCamera";
			Build.Add<Camera>(main);
			Build.Add<CameraControl>(main);
			Build.Add<CameraShakeController>(main);
			Build.Add<TextOverlay>(main).overlaySkin = Build.Skin("OverlaySkin");
			DreamOverlay dream = Build.Add<DreamOverlay>(main);
			dream.dreamMat = Build.Material("DreamBlur", Color.white);
			dream.fadeMat = Build.Material("Fade", Color.clear);

			RedCam red = DimensionCamera<RedCam>("RedCam", main.transform);
			red.inputRT = Target("RedInput");
			red.outputRT = Target("RedOutput");
			BlueCam blue = DimensionCamera<BlueCam>("BlueCam", main.transform);
			blue.inputRT = Target("BlueInput");
			blue.outputRT = Target("BlueOutput");
			level.cameras = new Camera[] { red.camera, blue.camera };

			GameObject merge = Build.Object("RGBCam", main.transform);
			Build.Add<Camera>(merge).backgroundColor = Color.red;
			RGBCam rgb = Build.Add<RGBCam>(merge);
			rgb.redRT = red.outputRT;
			rgb.blueRT = blue.outputRT;
			rgb.outputRT = Target("RGBOutput");
			rgb.RGBMat = Build.Material("RGBMerge", Color.white);
			rgb.edgeMat = Build.Material("RGBEdge", Color.white);
			rgb.blurMat = Build.Material("RGBBlur", Color.white);

			GameObject gui = Build.Object("GUICam", null, new Vector3(0, -500, 0));
			Build.Add<Camera>(gui);
			Build.Add<GUICam>(gui);
			GUICube(gui.transform);
			Radar(gui.transform);
		}

		static T DimensionCamera<T>(string name, Transform follow) where T : Component
		{
			GameObject go = Build.Object(name);
			go.tag = "GameCamera";
			Build.Add<Camera>(go);
			Build.Add<MimicTransformLagged>(go).mimicTransform = follow;
			return Build.Add<T>(go);
		}

		static void GUICube(Transform gui)
		{
			GUICube cube = Build.Add<GUICube>(Build.Object("GUICube", gui, new Vector3(0, 0, 5)));
			Material dream = Build.Material("CubeDream", Color.red), death = Build.Material("CubeDeath", Color.blue);
			cube.dreamEmitter = Emitter("DreamEmitter", cube.transform, dream);
			cube.deathEmitter = Emitter("DeathEmitter", cube.transform, death);
			cube.dreamRenderer = Shape("CubeDream", cube.transform, dream);
			cube.deathRenderer = Shape("CubeDeath", cube.transform, death);
			cube.deathEmitter.renderer.enabled = cube.deathRenderer.enabled = false;
		}

		static void Radar(Transform gui)
		{
			RadarDisplay radar = Build.Add<RadarDisplay>(Build.Object("Radar", gui, new Vector3(4, -3, 8)));
			radar.blipPrefab = Build.Prefab(Shape("RadarBlip", null, null).gameObject);
			radar.activeObjective = Build.Material("ActiveObjective", Color.green);
			radar.inactiveObjective = Build.Material("InactiveObjective", Color.gray);
			radar.activeEnd = Build.Material("ActiveEnd", Color.yellow);
			radar.inactiveEnd = Build.Material("InactiveEnd", Color.gray);
			radar.neutralArrow = Build.Material("NeutralArrow", Color.clear);
			radar.upArrow = Build.Material("UpArrow", Color.white);
			radar.downArrow = Build.Material("DownArrow", Color.black);
			ParticleEmitter burst = Emitter("RadarParticles", radar.transform, Build.Material("RadarParticle", Color.white));
			burst.minEmission = burst.maxEmission = 20;
			Build.Add<RadarParticles>(burst.gameObject);
		}

		// The dust cloud waits at the origin until the bronto spawns and takes it along.
		static void Dust()
		{
			Material dream = Build.Material("DustDream", Color.red);
			DustParticles dust = Build.Add<DustParticles>(Emitter("DustParticles", null, dream).gameObject);
			dust.gameObject.layer = Layers.CameraDream;
			dust.materialDream = dream;
			dust.materialDeath = Build.Material("DustDeath", Color.blue);
		}

		// GlobalSound plays the knock and mission sounds (the music and its MusicLogic persist
		// from level 0).
		static void Sounds()
		{
			GameObject sound = Build.Object("GlobalSound");
			Build.Add<AudioSource>(sound);
			GlobalSound clips = Build.Add<GlobalSound>(sound);
			clips.stompDelay = 0.5f;
			clips.brontoStomp = new AudioClip[] { Clip("Stomp") };
			clips.brontoScrape = new AudioClip[] { Clip("Scrape") };
			clips.missionRequest = new AudioClip[] { Clip("MissionRequest") };
			clips.missionStart = new AudioClip[] { Clip("MissionStart") };
			clips.missionEnd = new AudioClip[] { Clip("MissionEnd") };
		}

		// A two-way portal and a one-way portal that only works from red (its source dimension);
		// each shows the colour it leads to.
		static void Portals()
		{
			GameObject two = Build.Object("Portal", null, new Vector3(20, 20, 0));
			Build.Add<Renderer>(two);
			Build.Add<Collider>(two);
			Build.Add<Portal>(two);

			GameObject one = Build.Object("PortalOneWay", null, new Vector3(-20, 20, 0));
			Build.Add<Renderer>(one);
			Build.Add<Collider>(one);
			Build.Add<Portal>(one).portalType = PortalType.OneWay;
		}

		// Scenery that follows the dimension: a swapped material, a swapped alpha texture and a
		// collider that blocks the camera only in red.
		static void DimensionObjects()
		{
			MaterialSwap swap = Build.Add<MaterialSwap>(Shape("DreamTree", null, null).gameObject);
			swap.dreamMaterial = Build.Material("TreeDream", Color.red);
			swap.deathMaterial = Build.Material("TreeDeath", Color.blue);

			Renderer plant = Shape("DreamPlant", null, Build.Material("Plant", Color.white));
			RGBObjectAlphaTexture alpha = Build.Add<RGBObjectAlphaTexture>(plant.gameObject);
			alpha.alphaDreamReference = Build.Texture("PlantDreamAlpha");
			alpha.alphaDeathReference = Build.Texture("PlantDeathAlpha");

			GameObject block = Build.Object("CameraBlock", null, new Vector3(0, 20, -15));
			block.transform.localScale = new Vector3(20, 20, 10);
			Build.Add<Collider>(block);
			Build.Add<DimensionSpecificCameraCollider>(block);
		}

		// Stand-ins for mission places on the radar: a start high above the spawn and an objective
		// below it.
		static void RadarMarkers(GameLevel level)
		{
			RadarObject start = Build.Add<RadarObject>(Build.Object("StartMarker", null, new Vector3(30, 60, 0)));
			start.objectType = RadarObjectTypes.MissionStart;
			start.blipMaterial = level.nottriedBlip;
			RadarObject objective = Build.Add<RadarObject>(Build.Object("ObjectiveMarker", null, new Vector3(0, 2, 40)));
			objective.objectType = RadarObjectTypes.MissionObjective;
			objective.blipMaterial = Build.Material("ObjectiveBlip", Color.green);
		}

		// An object with a renderer showing material.
		static Renderer Shape(string name, Transform parent, Material material)
		{
			Renderer r = Build.Add<Renderer>(Build.Object(name, parent));
			r.material = material;
			return r;
		}

		static ParticleEmitter Emitter(string name, Transform parent, Material material)
		{
			GameObject go = Build.Object(name, parent);
			Build.Add<ParticleRenderer>(go).material = material;
			return Build.Add<ParticleEmitter>(go);
		}

		static RenderTexture Target(string name)
		{
			return new RenderTexture(1, 1, 0) { name = name };
		}

		static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}
	}
}
