/*
 * Wraps a mission whose start is being requested in a serializable message, caching its ring or
 * platform component and the matching MissionTypes value at construction.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageMissionRequestStart : Message {
    public MissionTypes missionType;
    public Mission mission;
    public RingMission ringMission;
    public PlatformMission platformMission;
    public MessageMissionRequestStart(Mission mission) : base("mission") {
        this.mission = mission;
        ringMission = (RingMission)mission.gameObject.GetComponent(typeof(RingMission));
        platformMission = (PlatformMission)mission.gameObject.GetComponent(typeof(PlatformMission));
        // Ring is checked first, so it decides the type when both components exist; with neither,
        // missionType keeps its default enum value.
        if (ringMission) {
            missionType = MissionTypes.ring;
        }
        else {
            if (platformMission) {
                missionType = MissionTypes.platform;
            }
        }
    }
    
    public override void Main() {
    }
}
