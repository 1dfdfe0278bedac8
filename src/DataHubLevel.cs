using System;
using UnityEngine;



[System.Serializable]
public class DataHubLevel
{
	/// <summary>
	/// Editor data for one hub level.
	/// </summary>
	public int levelID;						// Level ID
	public string name;						// Level name
	public int databaseID; 					// ID of this level in the scores database
	/// <summary>
	/// Medal thresholds; a score at the value counts.
	/// </summary>
	public int achievementSilver;			// What is the minimum value for a silver?
	public int achievementGold;				// What is the minimum value for a gold?
}
