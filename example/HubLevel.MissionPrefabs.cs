// The hubs' mission prefabs: MissionManager's start and end triggers, rings, platforms and
// collectibles, each in its shared, dream and death form, and its summary window; GameLevel's
// mission GUI.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		static void MissionPrefabs(GameLevel level, MissionManager manager)
		{
			// An objective's blip until its mission lights it (a collectible keeps it).
			Material objective = Build.Material("ObjectiveBlip", Color.green);

			MissionFlowTrigger[] start = Forms<MissionFlowTrigger>("StartTrigger", level, RadarObjectTypes.MissionStart, level.nottriedBlip, true, null);
			manager.startTriggerShared = start[0];
			manager.startTriggerDream = start[1];
			manager.startTriggerDeath = start[2];
			// End triggers stay dark until their mission arms them.
			MissionFlowTrigger[] end = Forms<MissionFlowTrigger>("EndTrigger", level, RadarObjectTypes.MissionEnd, null, false,
				(t, i) => t.triggerType = MissionTrigger.End);
			manager.endTriggerShared = end[0];
			manager.endTriggerDream = end[1];
			manager.endTriggerDeath = end[2];

			// A ring plays its opening and closing animation and hides its renderer between missions.
			Ring[] rings = Forms<Ring>("Ring", level, RadarObjectTypes.MissionObjective, objective, false, (r, i) =>
			{
				Build.Add<Animation>(r.gameObject);
				r.fadeRenderers = new Renderer[] { r.renderer };
			});
			manager.ringShared = rings[0];
			manager.ringDream = rings[1];
			manager.ringDeath = rings[2];

			Platform[] platforms = Forms<Platform>("Platform", level, RadarObjectTypes.MissionObjective, objective, false, null);
			manager.platformTriggerShared = platforms[0];
			manager.platformTriggerDream = platforms[1];
			manager.platformTriggerDeath = platforms[2];

			// A collectible is taken in its own dimension only and leaves a burst of particles.
			GameObject burst = Build.Object("CollectBurst");
			Emitter("Burst", burst.transform, level.RGBParticle);
			Build.Prefab(burst);
			Collectible[] items = Forms<Collectible>("Collectible", level, RadarObjectTypes.MissionObjective, objective, null, (c, i) =>
			{
				c.dimension = (CollectibleDimension)i;
				c.collectParticles = burst;
			});
			manager.collectibleShared = items[0];
			manager.collectibleDream = items[1];
			manager.collectibleDeath = items[2];

			// The start and end summary, and the time and score while a mission runs.
			MissionSummary summary = Build.Add<MissionSummary>(Build.Object("MissionSummary"));
			GoalIcons(summary);
			Build.Prefab(summary.gameObject);
			manager.missionSummaryPrefab = summary;

			MissionGUI gui = Build.Add<MissionGUI>(Build.Object("MissionGUI"));
			gui.skin = Build.Skin("MissionSkin");
			Build.Prefab(gui.gameObject);
			level.prefabMissionGUI = gui;
		}

		// The goal icons that the summary and the hub list show: blank, named after their field.
		static void GoalIcons(Component window)
		{
			foreach (string icon in new[] { "goalNormalIcon", "goalExpertIcon", "goalUnfinishedIcon", "goalNormalIconLarge", "goalExpertIconLarge", "goalUnfinishedIconLarge" })
				window.GetType().GetField(icon).SetValue(window, Build.Texture(char.ToUpper(icon[0]) + icon.Substring(1)));
		}

		// Three forms of a mission object, named alike: shared, dream and death, each showing its
		// dimension's material, with a collider, a radar blip and, unless emit is null, particles
		// (emitting or not).
		static T[] Forms<T>(string name, GameLevel level, RadarObjectTypes type, Material blip, bool? emit, System.Action<T, int> setup) where T : Component
		{
			Material[] materials = { level.RGBObjectShared, level.RGBObjectDream, level.RGBObjectDeath };
			var forms = new T[materials.Length];
			for (int i = 0; i < forms.Length; i++)
			{
				GameObject go = Shape(name, null, materials[i]).gameObject;
				Build.Add<Collider>(go);
				RadarObject radar = Build.Add<RadarObject>(go);
				radar.objectType = type;
				radar.blipMaterial = blip;
				if (emit != null) Emitter("Particles", go.transform, level.RGBParticle).emit = emit.Value;
				forms[i] = Build.Add<T>(go);
				setup?.Invoke(forms[i], i);
				Build.Prefab(go);
			}
			return forms;
		}
	}
}
