/*
 * Runs a ring mission on its own mission start message. It spawns one ring per tagged placement
 * and registers a Rings score display sized by the ring count. It then shows every ring and
 * activates either all of them or just the head of the ordered chain. Rings report back through
 * ScoreRing and CheckComplete, and finishing goes through endTrigger when present, otherwise
 * EndMission. Mission end deactivates, destroys and forgets the rings.
 */
using UnityEngine;
using System;
using System.Collections;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Missions/Ring Mission")]
public class RingMission : MonoBehaviour
{
    public RingMissionMode missionMode = RingMissionMode.unordered;
    public Transform[] ringPositions;
    private Ring firstRing;
    private ArrayList missionRings = new ArrayList();
    private Mission missionC;
    private DataScoreDisplay scoreDisplay;
	
    // Use this for initialization
    void Start ()
    {
        missionC = GetComponent(typeof(Mission)) as Mission;
    }

    public void CheckComplete (Ring thisRing)
    {
        bool complete = true;
        if (missionMode == RingMissionMode.unordered) {
            // Unordered completion scans every ring, stopping at the first uncollected one.
            foreach (Ring ring in missionRings) {
                if (!ring.collected) {
                    complete = false;
                    break;
                }
            }
        } else if (missionMode == RingMissionMode.ordered) {
            // Ordered completion needs the collected ring to be the tail of the chain.
            if (thisRing.nextRing != null || !thisRing.collected)
                complete = false;
        }
        if (complete)
            if (missionC.endTrigger != null)
                missionC.endTrigger.Activate (true);
            else
                missionC.EndMission (true);
    }

    public void ScoreRing (Ring ring)
    {
        missionC.info.thisRecord.rawScore++;
        // scoreDisplay is set in _MissionStart right after spawning, before any ring can be
        // active.
        scoreDisplay.score++;
    }

    public void SpawnRings ()
    {
        for (int i = 0; i < ringPositions.Length; i++) {
            Ring newRing = null;

            if (ringPositions [i].tag == "MissionObjectShared") {
                newRing = (Ring)Instantiate (MissionManager.instance.ringShared, ringPositions [i].position, ringPositions [i].rotation);
            } else if (ringPositions [i].tag == "MissionObjectDream") {
                newRing = (Ring)Instantiate (MissionManager.instance.ringDream, ringPositions [i].position, ringPositions [i].rotation);
            } else if (ringPositions [i].tag == "MissionObjectDeath") {
                newRing = (Ring)Instantiate (MissionManager.instance.ringDeath, ringPositions [i].position, ringPositions [i].rotation);
            } else {
                Debug.LogError ("Ring placement transform has improper tag", ringPositions [i]);
                // A bad tag aborts the loop, leaving only the rings spawned so far.
                break;
            }
            newRing.transform.parent = transform;
            missionRings.Add (newRing);
			
            if (missionMode == RingMissionMode.ordered) {
                if (i > 0) {
                    Ring previous = (Ring)missionRings [i - 1];
                    // Each ring links to the one after it. Index i-1 matches because every pass
                    // appends one ring to a list that is emptied at mission end.
                    previous.nextRing = newRing;
                } else {
                    firstRing = (Ring)missionRings [0];
                }
            }
        }
    }

    public IEnumerator _MissionStart (MessageMissionStart msg)
    {
        // if this mission is starting, do my stuff first. after.
        if (msg.mission == missionC) {
            SpawnRings ();
            // This is registered before the yields, so it already exists when the first collection
            // calls ScoreRing.
            scoreDisplay = missionC.info.thisRecord.RegisterEvent ("Rings", 0, missionRings.Count, 500);
            // Waiting two frames lets the new rings run Start, which caches the references that
            // Activate uses.
            yield return false;
            yield return false;
			
            if (missionC.endTrigger != null)
                missionC.endTrigger.Activate (false);
			
            foreach (Ring ring in missionRings) {
                // Rings are shown one per frame, and in unordered mode they are then activated one
                // per frame.
                ring.FadeIn ();
                yield return false;
            }
			
            if (missionMode == RingMissionMode.unordered) {
                foreach (Ring ring in missionRings) {
                    ring.Activate ();
                    yield return false;
                }
            } else if (missionMode == RingMissionMode.ordered) {
                // Ordered mode opens only the head; each Collect then opens the next ring.
                firstRing.Activate ();
            }
        }
    }

    public void _MissionEnd (MessageMissionEnd msg)
    {
        // if this is my mission ending, cleanup after myself
        if (msg.mission == missionC) {
            foreach (Ring ring in missionRings) {
                ring.Deactivate ();
                Destroy (ring.gameObject);
            }

            missionRings.Clear ();
        }
    }
}
