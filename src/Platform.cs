/*
 * A landing pad in a platform mission: while it is active, the bronto's foot must rest on it for
 * the mission's platformActivationTime to collect it. Collecting scores it with the owning
 * PlatformMission, found on the root transform, and asks that mission to check completion. In
 * ordered mode it then activates nextPlatform. Activate and Deactivate switch the radar blip and
 * the particle emitters, guarded by platformActive so the effects change only on a real
 * transition.
 */
using UnityEngine;
using System.Collections;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Missions/Platform")]
public class Platform : MonoBehaviour
{
    public bool platformActive = false;
    public bool collected = false;
    public Platform nextPlatform;
    private PlatformMission platformMission;
    private float triggerTimer = -1;
    private bool brontoContact = false;
    private ParticleEmitter[] particleSystems;
    private RadarObject radarObjectC;
	
    void Start ()
    {
        platformMission = transform.root.GetComponent(typeof(PlatformMission)) as PlatformMission;
        radarObjectC = GetComponent(typeof(RadarObject)) as RadarObject;
        Component[] particleEmitters = GetComponentsInChildren(typeof(ParticleEmitter));
        particleSystems = new ParticleEmitter[particleEmitters.Length];
        for (int i = 0; i < particleEmitters.Length; i++) {
            particleSystems [i] = particleEmitters [i] as ParticleEmitter;
        }
    }

    void Update ()
    {
        if (brontoContact) {
            triggerTimer += Time.deltaTime;
        } else {
            triggerTimer = 0;
        }

        // The timer only grows with contact, which OnTriggerStay sets only while the pad is
        // active, so inactive pads never collect. collected blocks repeats until Activate or
        // Deactivate clears it.
        if (!collected)
            if (triggerTimer >= platformMission.platformActivationTime)
                Collect ();
    }

    void FixedUpdate ()
    {
        brontoContact = false;
    }

    public void Activate ()
    {
        collected = false;
        if (!platformActive) {
            radarObjectC.blipMaterial = RadarDisplay.instance.activeObjective;
            foreach (ParticleEmitter pe in particleSystems) {
                pe.emit = true;
            }
        }
        platformActive = true;
    }
	
    public IEnumerator Deactivate ()
    {                
        // Deactivation is deferred, one frame per yield, until no foot contact is reported.
        while (brontoContact)
            yield return false;
		
        collected = false;
        if (platformActive) {
            radarObjectC.blipMaterial = RadarDisplay.instance.inactiveObjective;
            foreach (ParticleEmitter pe in particleSystems) {
                pe.emit = false;
                pe.ClearParticles ();
            }
        }
        platformActive = false;
    }

    public void Collect ()
    {
        collected = true;
        if (platformActive) {
            radarObjectC.blipMaterial = RadarDisplay.instance.inactiveObjective;
            foreach (ParticleEmitter pe in particleSystems) {
                pe.emit = false;
                pe.ClearParticles ();
            }
        }

        platformMission.ScorePlatform (this);
        platformMission.CheckComplete (this);
		
        // The chain advances after CheckComplete, so the last pad, which has no nextPlatform, is
        // the one that can end the mission.
        if (platformMission.missionMode == PlatformMissionMode.Ordered && nextPlatform != null)
            nextPlatform.Activate ();
    }

    void OnTriggerStay (Collider col)
    {
        // Contact counts only when this pad's mission is the level's active mission and the pad
        // itself is active.
        if (GameLevel.instance.bronto.IsFootCollider (col))
            if (GameLevel.instance.activeMission == platformMission.missionC)
                if (platformActive == true)
                    brontoContact = true;
    }
}
