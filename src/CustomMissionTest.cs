/*
 * When the global debug flag is set and a mission is active, J and K add or subtract scoreStep
 * from its score, L and ; add or subtract timeStep from its time, and ' ends it as a success. The
 * running sums of these changes are shown under Mission Debug, so with scoreStep 500, J once then
 * K twice shows Score Mod -500.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CustomMissionTest : MonoBehaviour
{
	public int scoreStep = 500;
	public float timeStep = 5.0f;
	
	private float totalAddedTime = 0;
	private int totalAddedScore = 0;

	// Start
	public void Start()
	{
		// Subscribes to mission messages so that _MissionStart zeroes both running sums for each
		// new mission.
		Messenger.instance.Listen("mission", this);
	}
	
	// Debugging Stuff
	public void Update()
	{
		// Status
		if(!Global.instance.debug)
			return;
		
		// No Active?
		if(!GameLevel.instance.activeMission)
			return;
		
		// Status
		DebugWatch.Add("Mission Debug", "Score Mod", totalAddedScore);
		DebugWatch.Add("Mission Debug", "Time Mod", totalAddedTime);
		
		// J/K - Add Score
		if(Input.GetKeyDown(KeyCode.J))
		{
			GameLevel.instance.activeMission.AddScore(scoreStep);
			totalAddedScore += scoreStep;
		}
		if(Input.GetKeyDown(KeyCode.K))
		{
			GameLevel.instance.activeMission.AddScore(-scoreStep);
			totalAddedScore -= scoreStep;
		}
		
		// L/; - Add time
		if(Input.GetKeyDown(KeyCode.L))
		{
			GameLevel.instance.activeMission.AddTime(timeStep);
			totalAddedTime += timeStep;
		}
		if(Input.GetKeyDown(KeyCode.Semicolon))
		{
			GameLevel.instance.activeMission.AddTime(-timeStep);
			totalAddedTime -= timeStep;
		}

		// ' - End Mission
		if(Input.GetKeyDown(KeyCode.Quote))
			GameLevel.instance.activeMission.EndMission(true);
	}
	
	// Start
	public void _MissionStart()
	{
		totalAddedTime = 0;
		totalAddedScore = 0;
	}
}
