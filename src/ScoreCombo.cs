using UnityEngine;
using System.Collections;

/*
	ScoreCombo
		A run of score events of one type.  Every event adds time, and while
		time is left the next event of the type joins the run and scores more.
		Running combos also raise each other's points and time.
*/

[System.Serializable]
public class ScoreCombo
{
	public string type = "default";
	
	// Time
	public float timeFirst = 3;		// given by the first event of a run
	public float timeNext = 1.5f;	// given by each later event
	public float timeMax = 5;		// the most a run can hold
	
	// Influence: a share of my added time goes to the other running combos
	public float influenceOthers = 0.5f;
	public float influencedByOthers = 1;
	
	// Magnifiers
	public float magnifierSame = 0.25f;			// added per event of the run after the first
	public float magnifierToOthers = 0.1f;		// added to other types' events, per event of the run
	public float magnifierFromOthers = 1;		// how much other runs raise mine
	public float magnifierPow = 1;
	
	// Current run
	[HideInInspector]
	public int currentCombo = 0;
	[HideInInspector]
	public float currentTime = 0;
	[HideInInspector]
	public ArrayList scoreEvents = new ArrayList();
	
	// Time Increase (currentCombo already counts this event)
	public float GetTimeIncrease()
	{
		return currentCombo <= 1 ? timeFirst : timeNext;
	}
	
	// Add Time
	public void AddTime(float t)
	{
		currentTime = Mathf.Clamp(currentTime + t, 0, timeMax);
	}
	
	// Magnifiers
	public float GetMagnifierSame()
	{
		return 1 + magnifierSame * (currentCombo - 1);
	}
	
	public float GetMagnifierToOthers()
	{
		return magnifierToOthers * currentCombo;
	}
	
	public float GetMagnifierFromOthers()
	{
		return magnifierFromOthers;
	}
	
	// Add Event
	public void AddEvent(DataScoreEvent evt)
	{
		scoreEvents.Add(evt);
	}
	
	// Reset, when the run times out
	public void Reset()
	{
		currentCombo = 0;
		currentTime = 0;
		scoreEvents.Clear();
	}
	
	// Show Debug
	public void ShowDebug()
	{
		DebugWatch.Add("Combo " + type, currentCombo);
		DebugWatch.Add("Combo " + type + " Time", currentTime);
	}
}
