/*
 * Runs a platform mission. On its own mission start it instantiates one platform per placement
 * transform, picking the prefab by tag. It then activates all of them, or only the first of an
 * ordered chain, and registers a score display. Platforms call back ScorePlatform and
 * CheckComplete when collected. Completion goes through the mission's endTrigger if it has one,
 * and otherwise ends the mission directly. On mission end it deactivates and destroys every
 * spawned platform and clears the list.
 */
using UnityEngine;
using System;
using System.Collections;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Missions/Platform Mission")]
public class PlatformMission : MonoBehaviour
{
    public float platformActivationTime = 1.0f;
    public PlatformMissionMode missionMode = PlatformMissionMode.Ordered;
    private Platform firstPlatform;
    public Transform[] platformTriggerPositions;
    private ArrayList missionPlatforms = new ArrayList();
    [HideInInspector]
    public Mission missionC;
    private DataScoreDisplay scoreDisplay;
	
    void Start ()
    {
        missionC = GetComponent(typeof(Mission)) as Mission;
    }
	
    public void CheckComplete (Platform thisPlatform)
    {
        bool complete = true;
        if (missionMode == PlatformMissionMode.Unordered) {
            // In unordered mode the mission is complete only when every spawned platform is
            // collected; an empty list counts as complete.
            foreach (Platform pfm in missionPlatforms) {
                if (!pfm.collected) {
                    complete = false;
                    break;
                }
            }
        } else if (missionMode == PlatformMissionMode.Ordered) {
            // In ordered mode only the last link, with no nextPlatform, can finish the mission,
            // and only once it is collected.
            if (thisPlatform.nextPlatform != null || !thisPlatform.collected)
                complete = false;
        }
        if (complete)
            if (missionC.endTrigger != null)
                missionC.endTrigger.Activate (true);
            else
                missionC.EndMission (true);
    }

    public void ScorePlatform (Platform platform)
    {
        // Raw score counts collected platforms. scoreDisplay comes from RegisterEvent in
        // _MissionStart, so this must run after that registration.
        missionC.info.thisRecord.rawScore++;
        scoreDisplay.score++;
    }

    public void SpawnPlatforms ()
    {
        for (int i = 0; i < platformTriggerPositions.Length; i++) {
            Platform newPlatform = null;
            if (platformTriggerPositions [i].tag == "MissionObjectShared") {
                newPlatform = (Platform)Instantiate (MissionManager.instance.platformTriggerShared, platformTriggerPositions [i].position, platformTriggerPositions [i].rotation);
            } else if (platformTriggerPositions [i].tag == "MissionObjectDream") {
                newPlatform = (Platform)Instantiate (MissionManager.instance.platformTriggerDream, platformTriggerPositions [i].position, platformTriggerPositions [i].rotation);
            } else if (platformTriggerPositions [i].tag == "MissionObjectDeath") {
                newPlatform = (Platform)Instantiate (MissionManager.instance.platformTriggerDeath, platformTriggerPositions [i].position, platformTriggerPositions [i].rotation);
            } else {
                // An unrecognised tag stops spawning here, so later placements are skipped and
                // only the earlier ones are chained.
                Debug.LogError ("Platform trigger placement transform has improper tag", platformTriggerPositions [i]);
                break;
            }
            newPlatform.transform.parent = transform;
            missionPlatforms.Add (newPlatform);
			
            if (missionMode == PlatformMissionMode.Ordered) {
                if (i > 0) {
                    // Index i-1 is the previous placement's platform because each pass appends
                    // exactly one entry to a list that _MissionEnd empties.
                    Platform previous = (Platform)missionPlatforms [i - 1];
                    previous.nextPlatform = newPlatform;
                } else {
                    firstPlatform = (Platform)missionPlatforms [0];
                }
            }
        }
    }

    public IEnumerator _MissionStart (MessageMissionStart msg)
    {
        if (msg.mission == missionC) {
            SpawnPlatforms ();
			
            // Two frames pass before activation, so the new platforms have run Start and fetched
            // their references.
            yield return false;
            yield return false;
			
            if (missionC.endTrigger != null)
                missionC.endTrigger.Activate (false);

            foreach (Platform platform in missionPlatforms) {
                if (platform.platformActive) {
					// Any platform that is already active is switched off first, with each
					// deactivation running as its own coroutine on that platform.
					platform.StartCoroutine(platform.Deactivate());
                    yield return false;
                }
            }
			
            if (missionMode == PlatformMissionMode.Unordered) {
                foreach (Platform platform in missionPlatforms) {
                    platform.Activate ();
                    yield return false;
                }
            } else if (missionMode == PlatformMissionMode.Ordered) {
                firstPlatform.Activate ();
            }

            scoreDisplay = missionC.info.thisRecord.RegisterEvent ("Platforms", 0, missionPlatforms.Count, 500);
        }
    }

    public void _MissionEnd (MessageMissionEnd msg)
    {
        // if this is my mission ending, cleanup after myself
        if (msg.mission == missionC) {
            foreach (Platform platform in missionPlatforms) {
                platform.StartCoroutine(platform.Deactivate ());
                Destroy (platform.gameObject);
            }

            missionPlatforms.Clear ();
        }
    }
}
