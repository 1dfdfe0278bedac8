using UnityEngine;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Missions/Trigger Hub List")]
public class TriggerHubList : MonoBehaviour
{
    public MissionHubList prefabHubList;
    private MissionHubList activeHubList;

    /// <summary>
    /// Landing message. It opens the mission list once, only when no mission is active.
    /// </summary>
    public void _BrontoLanded ()
    {
        // do nothing if there's already an active mission
        if (GameLevel.instance.activeMission != null)
            return;
        // and if there's already a spawned hub list
        if (activeHubList != null)
            return;
        // spawn the UI
        activeHubList = (MissionHubList)Instantiate (prefabHubList);
        // The hub list is told which mission this trigger belongs to.
        activeHubList.mission = (Mission)GetComponent (typeof(Mission));
    }
}
