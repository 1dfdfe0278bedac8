/*
 * Wraps a starting mission in a serializable message and records its ring or platform component
 * and the matching type when the message is built.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageMissionStart : Message {
    public MissionTypes missionType;
    public Mission mission;
    public RingMission ringMission;
    public PlatformMission platformMission;
    public MessageMissionStart(Mission mission) : base("mission") {
        this.mission = mission;
        ringMission = (RingMission)mission.gameObject.GetComponent(typeof(RingMission));
        platformMission = (PlatformMission)mission.gameObject.GetComponent(typeof(PlatformMission));
        // If both components exist, ring decides the type; if neither does, missionType keeps its
        // default enum value.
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
