/*
 * Holds one mission's texts, goals, completion flags and score tables. It also keeps the record
 * for the current attempt, which is created for the mission id and recreated by ResetScore.
 */
using UnityEngine;
using System;

[System.SerializableAttribute()]
public class MissionInfo
{
    public string name;
    public string description;
    public string hint;
    public bool completed;
    public bool attempted;
    public MissionGoalType goalType;
    public bool goalNormalComplete;
    public bool goalExpertComplete;
    public DataMissionScore thisRecord;
    public DataMissionScore[] scoresUser;
    public DataMissionScore[] scoresAllTime;
    public DataMissionScore[] scoresDaily;
    public int goalNormal;
    public int goalExpert;
    public float maxTime;
    public int scorePerSecond;
    private string missionID;

    public MissionInfo (string id)
    {
        name = "Default Name";
        description = "Default Description";
        hint = "Default Hint";
        completed = false;
        attempted = false;
        goalNormalComplete = false;
        goalExpertComplete = false;
        goalNormal = -1;
        goalExpert = -1;
        maxTime = -1;
        scorePerSecond = 0;

        missionID = id;
        thisRecord = DataMissionScore.Create (missionID);
    }

    public int ScoreAtTime (float time)
    {
        // The score falls linearly with elapsed time and is clamped at zero. With maxTime 60 and
        // scorePerSecond 10, time 45 gives 150 and any time over 60 gives 0. The checked cast
        // throws on int overflow.
        return checked((int)(Mathf.Clamp((maxTime - time) * scorePerSecond, 0, float.PositiveInfinity)));
    }

    public int GetBestScoreUser ()
    {
        // Element 0 is taken as the best entry; an empty array yields 0.
        if (scoresUser.Length > 0)
            return scoresUser [0].score;
        else 
            return 0;
    }

    public void ResetScore ()
    {
        thisRecord = DataMissionScore.Create (missionID);
        thisRecord.score = 0;
        thisRecord.rawScore = 0;
    }
}
