// Hub1's missions as its level file holds them, with the server's mission ids: an ordered ring
// mission with an end trigger, an unordered platform mission, an ordered collectible mission, a
// gauntlet with two spawn volumes and a hazard, and the debug mission. Each mission is a
// root object holding its tagged placements and its popup. Beside them: the hub list pad, the
// level unlock that spawns a transporter to Hub2, and the text-pop manager. Hub2's one mission is
// an unordered ring mission.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		const string Shared = "MissionObjectShared", Dream = "MissionObjectDream", Death = "MissionObjectDeath";

		static void Missions(GameLevel level)
		{
			// Through four rings in turn to the end trigger; beating its goal raises an arch.
			Mission ring = Mission("RingMission", "11", new Vector3(20, 0, 20), Shared);
			ring.endTriggerPosition = Placement("End", ring.transform, new Vector3(0, 0, 75), Dream);
			RingMission rings = Build.Add<RingMission>(ring.gameObject);
			rings.missionMode = RingMissionMode.ordered;
			rings.ringPositions = new Transform[] {
				Placement("RingSpot", ring.transform, new Vector3(0, 10, 15), Shared),
				Placement("RingSpot", ring.transform, new Vector3(0, 15, 30), Dream),
				Placement("RingSpot", ring.transform, new Vector3(0, 10, 45), Death),
				Placement("RingSpot", ring.transform, new Vector3(0, 5, 60), Shared) };
			MissionUnlock unlock = Build.Add<MissionUnlock>(Build.Object("RingUnlock", ring.transform, new Vector3(8, 0, 30)));
			unlock.prefabSpawn = Build.Prefab(Shape("UnlockedArch", null, level.RGBObjectShared).gameObject).transform;

			// Three platforms in any order, each landed on for two seconds; the last ends it.
			Mission platform = Mission("PlatformMission", "12", new Vector3(-20, 0, 20), Dream);
			PlatformMission platforms = Build.Add<PlatformMission>(platform.gameObject);
			platforms.missionMode = PlatformMissionMode.Unordered;
			platforms.platformActivationTime = 2;
			platforms.platformTriggerPositions = new Transform[] {
				Placement("PlatformSpot", platform.transform, new Vector3(0, 5, 15), Shared),
				Placement("PlatformSpot", platform.transform, new Vector3(10, 8, 25), Dream),
				Placement("PlatformSpot", platform.transform, new Vector3(-10, 12, 35), Death) };

			// Items shown one after another; the last ends it.
			Mission basket = Mission("CollectibleMission", "13", new Vector3(20, 0, -20), Shared);
			Build.Add<CollectibleMission>(basket.gameObject).collectiblePositions = new Transform[] {
				Placement("ItemSpot", basket.transform, new Vector3(0, 5, -15), Shared),
				Placement("ItemSpot", basket.transform, new Vector3(0, 8, -30), Dream),
				Placement("ItemSpot", basket.transform, new Vector3(0, 5, -45), Shared) };

			// Enemies cross the way from two boxes; the hazard costs points and time; the end
			// trigger finishes it.
			Mission gauntlet = Mission("GauntletMission", "14", new Vector3(-20, 0, -20), Shared);
			gauntlet.endTriggerPosition = Placement("End", gauntlet.transform, new Vector3(0, 0, -80), Death);
			Build.Add<GauntletMission>(gauntlet.gameObject);
			GauntletEnemy enemy = Build.Add<GauntletEnemy>(Shape("GauntletEnemy", null, Build.Material("Enemy", Color.white)).gameObject);
			Build.Add<Collider>(enemy.gameObject);
			Build.Prefab(enemy.gameObject);
			SpawnVolume(gauntlet.transform, new Vector3(0, 5, -25), enemy);
			SpawnVolume(gauntlet.transform, new Vector3(0, 5, -55), enemy).spawnSide = GauntletSpawnSide.LeftOnly;
			GameObject hazard = Build.Object("GauntletHazard", gauntlet.transform, new Vector3(0, 2, -40));
			Build.Add<Collider>(hazard);
			ScoreDeductCollider deduct = Build.Add<ScoreDeductCollider>(hazard);
			deduct.scorePerHit = 100;
			deduct.timePerHit = 2;
			deduct.missions = new Mission[] { gauntlet };

			// For trying things out: nothing to collect, no end trigger.
			Mission test = Mission("DebugMission", "15", new Vector3(0, 0, 40), Death);
			Build.Add<DebugMission>(test.gameObject);

			// Landing on the pad lists the hub's missions.
			GameObject pad = Build.Object("HubListPad", null, new Vector3(0, 0, -10));
			Build.Add<Collider>(pad);
			Build.Add<BrontoLanding>(pad);
			MissionHubList list = Build.Add<MissionHubList>(Build.Object("MissionHubList"));
			GoalIcons(list);
			Build.Add<TriggerHubList>(pad).prefabHubList = list;
			Build.Prefab(list.gameObject);

			// Beating the hub's summed normal goals brings a transporter to Hub2.
			GameObject levelUnlock = Build.Object("LevelUnlock", null, new Vector3(0, 0, -60));
			Build.Add<LevelUnlock>(levelUnlock).prefabSpawn = TransporterPrefab().transform;
			Build.Add<UnlockSetHub>(levelUnlock).destination = Hubs.Hub2;

			GameObject pop = Build.Object("TextPop3D");
			TextPop3D text = Build.Add<TextPop3D>(pop);
			text.textMesh = Build.Add<TextMesh>(pop);
			Build.Prefab(pop);
			Build.Add<TextPopManager>(Build.Object("TextPopManager")).textPrefab = text;
		}

		// Hub2's Sky Rings: both rings open at once, passed in any order; with no end trigger the
		// last one ends the mission.
		static void SkyRings()
		{
			Mission sky = Mission("RingMission", "21", new Vector3(0, 0, 20), Shared);
			Build.Add<RingMission>(sky.gameObject).ringPositions = new Transform[] {
				Placement("RingSpot", sky.transform, new Vector3(-10, 15, 15), Shared),
				Placement("RingSpot", sky.transform, new Vector3(10, 15, 15), Dream) };
		}

		// A mission root at position: its id, its start placement tagged for the trigger's form,
		// where a retry puts the bronto, and its popup.
		static Mission Mission(string name, string id, Vector3 position, string startTag)
		{
			GameObject go = Build.Object(name, null, position);
			Mission mission = Build.Add<Mission>(go);
			mission.missionID = id;
			mission.startTriggerPosition = Placement("Start", go.transform, Vector3.zero, startTag);
			mission.brontoStartPlacement = Build.Object("BrontoStart", go.transform, new Vector3(0, 2, -3)).transform;
			Build.Add<MissionPopup>(go);
			return mission;
		}

		static Transform Placement(string name, Transform parent, Vector3 position, string tag)
		{
			GameObject go = Build.Object(name, parent, position);
			go.tag = tag;
			return go.transform;
		}

		// A box 60 wide that enemies cross at 20 a second, one a second (its renderer shows it
		// only while editing).
		static GauntletSpawnVolume SpawnVolume(Transform mission, Vector3 position, GauntletEnemy enemy)
		{
			GameObject go = Shape("SpawnVolume", mission, null).gameObject;
			go.transform.localPosition = position;
			go.transform.localScale = new Vector3(60, 10, 10);
			GauntletSpawnVolume volume = Build.Add<GauntletSpawnVolume>(go);
			volume.enemyPrefab = enemy;
			return volume;
		}
	}
}
