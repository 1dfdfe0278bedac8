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
	
	// For the descriptions
	private ScoreKeeper keeper;
	
	public DataScores(ScoreKeeper keeper)
	{
		this.keeper = keeper;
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
		if (scoreEvents.Count > 0)
		{
			DataScoreEvent last = (DataScoreEvent)scoreEvents[scoreEvents.Count - 1];
			DebugWatch.Add("Last", keeper.GetDescription(last.type, last.variant) + " " + last.points);
		}
		DebugWatch.End();
	}
}
