// Hub1's world: the transporter pad to Hub2, the fruit, the allosaurus on its path, the ammonites
// and a floating character on its path.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		static void World(GameLevel level)
		{
			GameObject pad = Transporter();
			pad.name = "Transporter";
			pad.transform.position = new Vector3(0, 0, 30);
			pad.transform.rotation = Quaternion.Euler(0, 180, 0);
			pad.GetComponent<HubTransporter>().destination = Hubs.Hub2;
			Fruit();
			Allosaurus(level);
			Ammonites(level);

			GameObject floater = Build.Object("FloatingCharacter", null, new Vector3(-30, 15, 0));
			Build.Add<FloatingCharacterAnimation>(floater).animationPath = Path("FloatingPath",
				new Vector3(-30, 15, 20), new Vector3(-50, 20, 20), new Vector3(-50, 15, 0));
		}

		// A transporter as the hub pad and the LevelUnlock's spawn (UnlockSetHub sets its hub).
		static GameObject TransporterPrefab()
		{
			return Build.Prefab(Transporter());
		}

		// A pad the bronto lands on (BrontoLanding tells the HubTransporter), the place it is moved
		// to, and the dialog that asks.
		static GameObject Transporter()
		{
			GameObject pad = Build.Object("HubTransporter");
			Build.Add<Collider>(pad);
			Build.Add<BrontoLanding>(pad);
			HubTransporter transporter = Build.Add<HubTransporter>(pad);
			transporter.brontoPosition = Build.Object("BrontoPosition", pad.transform, new Vector3(0, 2, 0)).transform;
			GameObject dialog = Build.Object("HubTransportDialog");
			Build.Add<HubTransportGUI>(dialog).skin = Build.Skin("TravelSkin");
			transporter.prefabDialog = Build.Prefab(dialog).GetComponent<HubTransportGUI>();
			return pad;
		}

		// Three fruit under the manager (their root, which hears CollectItem), each leaving a
		// burst of sparkles.
		static void Fruit()
		{
			GameObject manager = Build.Object("FruitManager");
			Build.Add<FruitManager>(manager);
			GameObject burst = Build.Object("FruitBurst");
			Emitter("FruitSparkles", burst.transform, Build.Material("Sparkle", Color.yellow));
			Build.Prefab(burst);
			for (int i = 0; i < 3; i++)
			{
				GameObject fruit = Build.Object("Fruit" + i, manager.transform, new Vector3(10 * i, 25, 10));
				Build.Add<Collider>(fruit);
				Collectible collectible = Build.Add<Collectible>(fruit);
				collectible.id = i;
				collectible.collectParticles = burst;
			}
		}

		// The allosaurus walks a loop of three nodes (its collision group follows the dimension) and breaks
		// into a ragdoll of loose bodies when the bronto hits it.
		static void Allosaurus(GameLevel level)
		{
			GameObject allo = Build.Object("Allosaurus", null, new Vector3(40, 0, 40));
			Build.Add<Animation>(allo);
			AllosaurusAnimation walk = Build.Add<AllosaurusAnimation>(allo);
			walk.allosaurusPath = Path("AllosaurusPath", new Vector3(40, 0, 50), new Vector3(50, 0, 50), new Vector3(50, 0, 40));
			walk.turnSpeed = 1;
			walk.minWalkTime = walk.maxWalkTime = 3;
			walk.minIdleTime = walk.maxIdleTime = 2;
			walk.minRoarDelay = walk.maxRoarDelay = 4;
			Build.Add<AllosaurusController>(allo).ragdollThreshold = 5;
			Build.Add<CollisionGroup>(allo);

			GameObject ragdoll = Build.Object("AllosaurusRagdoll");
			Build.Add<AllosaurusRagdoll>(ragdoll);
			foreach (string part in new[] { "Body", "Head", "Tail" })
				Build.Add<Rigidbody>(Build.Object("Ragdoll" + part, ragdoll.transform));
			level.allosaurusRagdollPrefab = Build.Prefab(ragdoll);
		}

		// Ammonites swim around the bronto, moved back near it when far; a hit leaves a ragdoll.
		static void Ammonites(GameLevel level)
		{
			AmmoniteManager manager = Build.Add<AmmoniteManager>(Build.Object("AmmoniteManager"));
			manager.desiredNumber = 5;
			manager.spawnDistance = 60;
			manager.maxScale = 2;
			GameObject ammonite = Build.Object("Ammonite");
			Build.Add<Animation>(ammonite);
			Build.Add<Collider>(ammonite);
			Build.Add<AmmoniteController>(ammonite).ragdollThreshold = 5;
			manager.ammonitePrefab = Build.Add<Ammonite>(ammonite);
			Build.Prefab(ammonite);

			GameObject ragdoll = Build.Object("AmmoniteRagdoll");
			Build.Add<AmmoniteRagdoll>(ragdoll);
			Build.Add<Rigidbody>(ragdoll);
			level.ammoniteRagdollPrefab = Build.Prefab(ragdoll);
		}

		// An EnemyPath through nodes at those places.
		static EnemyPath Path(string name, params Vector3[] nodes)
		{
			EnemyPath path = Build.Add<EnemyPath>(Build.Object(name));
			path.nodes = new Transform[nodes.Length];
			for (int i = 0; i < nodes.Length; i++)
				path.nodes[i] = Build.Object("Node", path.transform, nodes[i]).transform;
			return path;
		}
	}
}
