/*
 * Wraps a finished mission in a serializable message and records which mission component its
 * GameObject carries, so receivers can read the type without looking it up again.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageMissionEnd : Message {
    public MissionTypes missionType;
    public Mission mission;
    public RingMission ringMission;
    public PlatformMission platformMission;
    public MessageMissionEnd(Mission mission) : base("mission") {
        this.mission = mission;
        ringMission = (RingMission)mission.gameObject.GetComponent(typeof(RingMission));
        platformMission = (PlatformMission)mission.gameObject.GetComponent(typeof(PlatformMission));
        // A ring component wins if both are present; with neither, missionType keeps its default
        // enum value.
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
