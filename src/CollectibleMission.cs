/*
 * Spawns the collectible objects for the Mission on the same GameObject and decides when
 * collecting them finishes that mission. When that mission's start message arrives,
 * SpawnComponents instantiates one collectible per placement transform and chains them in Ordered
 * mode. It then enables either all of them or only the first. CollectItem checks for completion
 * after each pickup, and then either arms the mission's end trigger or ends the mission at once.
 * The end message destroys the spawned collectibles and empties the shared list.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
[AddComponentMenu("Level Tools/Missions/Collectible Mission")]
public class CollectibleMission : MonoBehaviour
{
    public CollectibleMissionMode missionMode = CollectibleMissionMode.Ordered;

    public Transform[] collectiblePositions;

    /// <summary>
    /// Holds the spawned collectibles in spawn order. SpawnComponents reads this list by index to
    /// link each collectible to the previous one, so it must be empty when spawning begins.
    /// </summary>
    public ArrayList collectibles = new ArrayList();

    public Collectible firstCollectible;

    private Mission missionC;

    public void Start()
    {
        missionC = (Mission)GetComponent(typeof(Mission));
    }

    public void CollectItem(Collectible thisCollectible)
    {
        // Starts as true, so an Unordered mission with an empty list counts as finished.
        bool finished = true;
        if (missionMode == CollectibleMissionMode.Unordered)
        {
            foreach (Collectible collectible in collectibles)
            {
                if (!collectible.collected)
                {
                    finished = false;
                    break;
                }
            }
        }
        else if (missionMode == CollectibleMissionMode.Ordered && (thisCollectible.nextCollectible || !thisCollectible.collected))
            finished = false;
        // In Ordered mode, only the last link of the chain (no nextCollectible) that is marked
        // collected gets past this return. Any earlier link leaves finished false.
        if (!finished)
            return;
        // With an end trigger, the player still has to reach it to complete the mission. Without
        // one, the mission completes here.
        if (missionC.endTrigger)
            missionC.endTrigger.Activate(true);
        else
            missionC.EndMission(true);
    }

    public void SpawnComponents()
    {
        for (int index = 0; index < collectiblePositions.Length; ++index)
        {
            Collectible collectible = null;
            string tag = collectiblePositions[index].tag;
            if (tag == "MissionObjectShared")
                collectible = (Collectible)UnityEngine.Object.Instantiate(MissionManager.instance.collectibleShared, collectiblePositions[index].position, MissionManager.instance.collectibleShared.transform.rotation);
            else if (tag == "MissionObjectDream")
                collectible = (Collectible)UnityEngine.Object.Instantiate(MissionManager.instance.collectibleDream, collectiblePositions[index].position, MissionManager.instance.collectibleDream.transform.rotation);
            else if (tag == "MissionObjectDeath")
                collectible = (Collectible)UnityEngine.Object.Instantiate(MissionManager.instance.collectibleDeath, collectiblePositions[index].position, MissionManager.instance.collectibleDeath.transform.rotation);
            else
            {
                UnityEngine.Debug.LogError("Collectible placement transform has improper tag", collectiblePositions[index]);
                // An unknown tag stops the loop, so this position and every later one get no
                // collectible.
                break;
            }
            collectible.transform.parent = transform;
            collectibles.Add(collectible);
            // Every collectible is spawned inactive, and _MissionStart decides which ones to show.
            collectible.gameObject.SetActiveRecursively(false);
            if (missionMode == CollectibleMissionMode.Ordered)
            {
                // For example, with three positions the first becomes firstCollectible, the second
                // becomes the first's nextCollectible, and the third becomes the second's.
                if (index > 0)
                {
                    Collectible previousCollectible = (Collectible)collectibles[index - 1];
                    previousCollectible.nextCollectible = collectible;
                }
                else
                    firstCollectible = (Collectible)collectibles[0];
            }
        }
    }

    public IEnumerator _MissionStart(MessageMissionStart msg)
    {
        if (msg.mission == missionC)
        {
            SpawnComponents();
            yield return null;
            // BeginMission activates the end trigger just before sending this message. Turning it
            // off here keeps it inactive until CollectItem finds the mission finished.
            if (missionC.endTrigger)
                missionC.endTrigger.Activate(false);
            if (missionMode == CollectibleMissionMode.Unordered)
            {
                foreach (Collectible collectible in collectibles)
                {
                    collectible.gameObject.SetActiveRecursively(true);
                }
            }
            else if (missionMode == CollectibleMissionMode.Ordered)
                firstCollectible.gameObject.SetActiveRecursively(true);
        }
    }

    public void _MissionEnd(MessageMissionEnd msg)
    {
        if (msg.mission != missionC)
            return;
        foreach (Collectible collectible in collectibles)
        {
            collectible.gameObject.SetActiveRecursively(false);
            UnityEngine.Object.Destroy(collectible.gameObject);
        }
        // Clearing keeps list indices in step with placement indices on the next spawn.
        collectibles.Clear();
    }

}
