using UnityEngine;
using System;

[System.Serializable]
public class MessageMissionRequestStart : Message {
    public MissionTypes missionType;
    public Mission mission;
    public RingMission ringMission;
    public PlatformMission platformMission;
    /// <summary>
    /// Finds the mission's kind from its components. Ring takes priority over platform, and
    /// missionType stays at its default when neither is found.
    /// </summary>
    public MessageMissionRequestStart(Mission mission) : base("mission") {
        this.mission = mission;
        // Casting to Component needs mission to be attached to a GameObject.
        ringMission = ((RingMission)(((Component)(mission)).gameObject.GetComponent(typeof(RingMission))));
        platformMission = ((PlatformMission)(((Component)(mission)).gameObject.GetComponent(typeof(PlatformMission))));
        if (((bool)(ringMission))) {
            missionType = (MissionTypes.ring);
        }
        else {
            if (((bool)(platformMission))) {
                missionType = (MissionTypes.platform);
            }
        }
    }
    
    public override void Main() {
    }
}
