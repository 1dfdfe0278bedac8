/*
 * A trigger volume that acts once the bronto's foot colliders have stayed in it for activationTime
 * seconds. A Start trigger asks for its mission to start, an End trigger completes the active
 * mission, and a Notify trigger sends a message to an object. FixedUpdate clears contact and
 * OnTriggerStay sets it again each physics step, and Update turns that contact into a timer.
 * Mission start and end messages switch its particles and radar blip.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Level Tools/Missions/Mission Flow Trigger")]
public class MissionFlowTrigger : MonoBehaviour
{
    public float activationTime = 1f;

    public MissionTrigger triggerType = MissionTrigger.Start;

    public GameObject notifyObject;

    public string notifyMessage = "_BrontoLanded";

    private float triggerTimer = -1;

    private bool brontoContact = false;

    private bool activated = false;

    private bool listening = false;

    [HideInInspector]
    public Mission missionC;

    private ParticleEmitter[] particlesC;

    private RadarObject radarC;

    public void Start()
    {
        // Finds the Mission under the same root, which works because Mission.SpawnTriggers parents
        // its triggers under it.
        missionC = (Mission)transform.root.GetComponentInChildren(typeof(Mission));
        Messenger.instance.Listen("mission", this);
        radarC = (RadarObject)GetComponent(typeof(RadarObject));
        if (!notifyObject)
            notifyObject = gameObject;
        UnityEngine.Component[] emits = GetComponentsInChildren(typeof(ParticleEmitter));
        particlesC = new ParticleEmitter[emits.Length];
        for (int i = 0; i < emits.Length; i++)
            particlesC[i] = (ParticleEmitter)emits[i];
    }

    public void Update()
    {
        if (brontoContact)
            triggerTimer += Time.deltaTime;
        else
        {
            // Losing contact resets the timer and activated, so stepping off and back on lets the
            // trigger fire again.
            triggerTimer = 0;
            activated = false;
        }
        // An end trigger keeps the active or inactive end blip that Activate gives it.
        if (missionC && triggerType != MissionTrigger.End)
            UpdateRadarBlip();
        // Example: with an activationTime of 1, the action runs after about one second of unbroken
        // contact. It does not run again until contact is lost.
        if (!(triggerTimer < activationTime) && !activated)
        {
            switch (triggerType)
            {
                case MissionTrigger.Start:
                    // While a mission is active or a summary is showing, activated stays false, so
                    // the request is retried each frame as long as contact lasts.
                    if (MissionSummary.instance == null && GameLevel.instance.activeMission == null)
                    {
                        new MessageMissionRequestStart(missionC);
                        activated = true;
                    }
                    break;
                case MissionTrigger.End:
                    // listening is set only through Activate(true), which Mission.BeginMission and
                    // CollectibleMission.CollectItem call on end triggers.
                    if (GameLevel.instance.activeMission == missionC && listening)
                    {
                        missionC.EndMission(true);
                        activated = true;
                    }
                    break;
                case MissionTrigger.Notify:
                    notifyObject.SendMessage(notifyMessage);
                    activated = true;
                    break;
            }
        }
    }

    public void FixedUpdate()
    {
        // Cleared before the physics step's trigger callbacks run, so brontoContact reflects only
        // the latest step.
        brontoContact = false;
    }

    public void OnTriggerStay(Collider col)
    {
        if (GameLevel.instance.bronto.IsFootCollider(col))
            brontoContact = true;
    }

    public void UpdateRadarBlip()
    {
        // The expert blip takes precedence over the normal one, and the normal one over not tried.
        if (missionC.info.goalExpertComplete)
            radarC.blipMaterial = GameLevel.instance.expertBlip;
        else if (missionC.info.goalNormalComplete)
            radarC.blipMaterial = GameLevel.instance.normalBlip;
        else
            radarC.blipMaterial = GameLevel.instance.nottriedBlip;
    }

    public void Activate(bool active)
    {
        if (active)
        {
            listening = true;
            ActivateParticles(true);
            if (triggerType == MissionTrigger.End)
                radarC.blipMaterial = RadarDisplay.instance.activeEnd;
        }
        else
        {
            listening = false;
            ActivateParticles(false);
            if (triggerType == MissionTrigger.End)
                radarC.blipMaterial = RadarDisplay.instance.inactiveEnd;
        }
    }

    public void ActivateParticles(bool active)
    {
        foreach (ParticleEmitter particles in particlesC)
        {
            particles.ClearParticles();
            particles.emit = active;
        }
    }

    public void _MissionStart(MessageMissionStart msg)
    {
        // Reacts to any mission's start, not only its own, so start and notify triggers go dark
        // while any mission runs.
        if (triggerType == MissionTrigger.Start || triggerType == MissionTrigger.Notify)
            ActivateParticles(false);
    }

    public void _MissionEnd(MessageMissionEnd msg)
    {
        if (triggerType == MissionTrigger.Start || triggerType == MissionTrigger.Notify)
            ActivateParticles(true);
        if (triggerType == MissionTrigger.End)
            ActivateParticles(false);
        if (missionC)
            UpdateRadarBlip();
    }

}
