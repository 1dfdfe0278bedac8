using UnityEngine;
using System;

[System.Serializable]
public class MessageMissionStart : Message {
    public MissionTypes missionType;
    public Mission mission;
    public RingMission ringMission;
    public PlatformMission platformMission;
    /// <summary>
    /// Finds the kind the same way as the other mission messages: ring first, then platform,
    /// otherwise the default missionType.
    /// </summary>
    public MessageMissionStart(Mission mission) : base("mission") {
        this.mission = mission;
        // Casting to Component needs mission to be a component on a GameObject.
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
