using UnityEngine;
using System.Collections;

/// <summary>
/// The score events and totals of one game or one level.
/// </summary>
public class DataScores
{
	public float time = 0;
	public int total = 0;
	public ArrayList scoreEvents = new ArrayList();
	
	public DataScores(ScoreKeeper keeper)
	{
	}
	
	// Add Event
	public void AddEvent(DataScoreEvent evt)
	{
		scoreEvents.Add(evt);
		total += evt.points;
	}
	
	// Show Debug
	public void ShowDebug(string title)
	{
		DebugWatch.Begin(title);
		DebugWatch.Add("Time", time);
		DebugWatch.Add("Total", total);
		DebugWatch.Add("Events", scoreEvents.Count);
		DebugWatch.End();
	}
}
