/*
 * Runs one timed, scored mission. Start registers the GameObject with Messenger for "mission"
 * messages and instantiates the start and end triggers from placement transforms. BeginMission
 * resets the timer and score, ends any other active mission as failed, creates the start message
 * and opens the mission GUI. Update then counts time while GameLevel lists this mission as active,
 * and fails the mission at maxTime. EndMission adds up the recorded event scores, checks them
 * against the goals, creates the end message and closes the GUI.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Level Tools/Missions/Mission")]
public class Mission : MonoBehaviour
{
    public string missionID;

    public MissionInfo info;

    public bool hide = false;

    [HideInInspector]
    public bool loaded = false;

    [HideInInspector]
    public MissionFlowTrigger startTrigger;

    [HideInInspector]
    public MissionFlowTrigger endTrigger;

    /// <summary>
    /// Seconds since BeginMission, and -1 until the first start.
    /// </summary>
    [HideInInspector]
    public float missionTimer = -1;

    [HideInInspector]
    public UnityEngine.Component[] unlocks;

    private bool isActive = false;

    private MissionScoreDisplay timerBar;

    private MissionScoreDisplay scoreBar;

    private MissionGUI missionGUI;

    private DataScoreDisplay scoreDisplayTime;

    public Transform startTriggerPosition;

    public Transform endTriggerPosition;

    public Transform brontoStartPlacement;

    public void Start()
    {
        Messenger.instance.Listen("mission", gameObject);
        SpawnTriggers();
        info.thisRecord.missionID = missionID;
        unlocks = GetComponentsInChildren(typeof(MissionUnlock));
    }

    public void Update()
    {
        if (GameLevel.instance.activeMission != this)
            return;
        // Ends the mission as failed once missionTimer reaches info.maxTime.
        if (!(missionTimer < info.maxTime))
            EndMission(false);
        missionTimer += Time.deltaTime;
        // The Time Bonus event registered in StartMissionGUI follows info.ScoreAtTime every frame.
        if (scoreDisplayTime != null)
            scoreDisplayTime.score = info.ScoreAtTime(missionTimer);
    }

    public void UnlockExtras(EnumUnlockType type, bool fresh)
    {
        foreach (MissionUnlock unlock in unlocks)
            unlock.UnlockExtras(type, fresh);
    }

    public void BeginMission()
    {
        missionTimer = 0;
        info.ResetScore();
        info.attempted = true;
        // The end trigger is activated here. A start-message listener such as CollectibleMission
        // may switch it off again.
        if (endTrigger)
            endTrigger.Activate(true);
        // Another running mission is ended as failed before this mission's start message is
        // created.
        if (GameLevel.instance.activeMission)
            GameLevel.instance.activeMission.EndMission(false);
        // The message object is created only for what its constructor does, and no reference to it
        // is kept.
        new MessageMissionStart(this);
        StartMissionGUI();
        isActive = true;
    }

    public void TeleportBeginMission()
    {
        GameLevel.instance.bronto.transformC.position = brontoStartPlacement.position;
        GameLevel.instance.bronto.transformC.rotation = brontoStartPlacement.rotation;
        BeginMission();
    }

    public void EndMission(bool complete)
    {
        if (complete)
        {
            EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(25));
            info.thisRecord.time = missionTimer;
            // Each event adds its score times its multiplier: for example, 50 points with a
            // multiplier of 3 adds 150.
            foreach (DataScoreDisplay eventDisplay in info.thisRecord.GetEventsSorted())
            {
                AddScore(eventDisplay.score * eventDisplay.multiplier);
            }
            // A goal needs a strictly greater score, so a score of 1000 against a goal of 1000
            // does not count.
            if (info.thisRecord.score > info.goalNormal)
            {
                info.goalNormalComplete = true;
                EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(26));
            }
            if (info.thisRecord.score > info.goalExpert)
            {
                info.goalExpertComplete = true;
                EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(27));
            }
        }
        // Once completed is true, a later failed run leaves it true.
        info.completed = complete || info.completed;
        new MessageMissionEnd(this);
        // EndMissionGUI uses the missionGUI created by StartMissionGUI, so EndMission expects
        // BeginMission to have run first.
        EndMissionGUI();
        isActive = false;
    }

    public void AddScore(int points)
    {
        info.thisRecord.score = info.thisRecord.score + points;
    }

    public void AddTime(float time)
    {
        missionTimer += time;
        info.thisRecord.time = missionTimer;
    }

    /// <summary>
    /// Each trigger is parented under this mission, which lets MissionFlowTrigger.Start find this
    /// Mission through its root. An unknown tag on the start placement returns before the end
    /// trigger is spawned.
    /// </summary>
    public void SpawnTriggers()
    {
        if (startTriggerPosition)
        {
            string tag = startTriggerPosition.tag;
            if (tag == "MissionObjectShared")
                startTrigger = (MissionFlowTrigger)UnityEngine.Object.Instantiate(MissionManager.instance.startTriggerShared, startTriggerPosition.position, startTriggerPosition.rotation);
            else if (tag == "MissionObjectDream")
                startTrigger = (MissionFlowTrigger)UnityEngine.Object.Instantiate(MissionManager.instance.startTriggerDream, startTriggerPosition.position, startTriggerPosition.rotation);
            else if (tag == "MissionObjectDeath")
                startTrigger = (MissionFlowTrigger)UnityEngine.Object.Instantiate(MissionManager.instance.startTriggerDeath, startTriggerPosition.position, startTriggerPosition.rotation);
            else
            {
                UnityEngine.Debug.LogError("Start Trigger placement transform has improper tag", startTriggerPosition);
                return;
            }
            startTrigger.transform.parent = transform;
        }
        if (endTriggerPosition)
        {
            string tag = endTriggerPosition.tag;
            if (tag == "MissionObjectShared")
                endTrigger = (MissionFlowTrigger)UnityEngine.Object.Instantiate(MissionManager.instance.endTriggerShared, endTriggerPosition.position, endTriggerPosition.rotation);
            else if (tag == "MissionObjectDream")
                endTrigger = (MissionFlowTrigger)UnityEngine.Object.Instantiate(MissionManager.instance.endTriggerDream, endTriggerPosition.position, endTriggerPosition.rotation);
            else if (tag == "MissionObjectDeath")
                endTrigger = (MissionFlowTrigger)UnityEngine.Object.Instantiate(MissionManager.instance.endTriggerDeath, endTriggerPosition.position, endTriggerPosition.rotation);
            else
            {
                UnityEngine.Debug.LogError("End Trigger placement transform has improper tag", endTriggerPosition);
                return;
            }
            endTrigger.transform.parent = transform;
        }
    }

    private void StartMissionGUI()
    {
        missionGUI = (MissionGUI)UnityEngine.Object.Instantiate(GameLevel.instance.prefabMissionGUI);
        missionGUI.mission = this;
        scoreDisplayTime = info.thisRecord.RegisterEvent("Time Bonus");
    }

    private void EndMissionGUI()
    {
        missionGUI.StartCoroutine(missionGUI.Kill());
    }

}
