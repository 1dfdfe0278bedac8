using System.Collections;
using UnityEngine;

/// <summary>
/// One player's result for a mission, with named score lines kept in order of first use.
/// </summary>
[System.Serializable]
public class DataMissionScore : System.IComparable
{
	public string missionID;
	
	// Final Score
	public int score = -1;
	/// <summary>
	/// -1 marks a score, raw score or time that has not been set.
	/// </summary>
	public int rawScore = -1;
	public float time = -1;
	
	// Name
	public string userName = string.Empty;
	
	// Ranking
	public int rankPlayer = 0;
	public int rankToday = 0;
	public int rankAllTime = 0;
	
	// Web saved?
	public bool webSaved = false;

	// Score Data
	public Hashtable scoreEvents;
	public ArrayList scoreList;
	
    // Sort
    public int CompareTo(object obj)
    {
		DataMissionScore other = (DataMissionScore)obj;
        // Higher scores sort first. Subtraction can overflow when the two scores are very far
        // apart.
        return other.score - score;
    }
	
	// Call on set up
	private DataMissionScore(string id)
	{
		// Ident
		missionID = id;
	}
	
	// Shorthand
	public static DataMissionScore Create(string id)
	{
		return new DataMissionScore(id);
	}
	
	// Shorthand
	public static DataMissionScore Create(string id, string userName, int score, int rawScore, float time)
	{
		DataMissionScore result = new DataMissionScore(id);
		result.userName = userName;
		result.score = score;
		result.rawScore = rawScore;
		result.time = time;
		return result;
	}
	
	// To String
	override public string ToString()
	{
		return score.ToString("n0");
	}
	
	// Add Event
	public DataScoreDisplay RegisterEvent(string text)
	{ return RegisterEvent(text, 0, 0, 1); }
	
	// Add Event
	public DataScoreDisplay RegisterEvent(string text, int score, int possibleScore, int multiplier)
	{
		// Setup if not
		if(scoreEvents == null)
			scoreEvents = new Hashtable();
		// Both collections are created on first use, so the other members must allow for null.
		if(scoreList == null)
			scoreList = new ArrayList();
		
		// Check existence
		if(scoreEvents[text] != null)
			return (DataScoreDisplay)scoreEvents[text];
		else
		{
			// Create
			DataScoreDisplay evt = new DataScoreDisplay(text, score, possibleScore, multiplier);
			// A repeated text returns the existing line and ignores the new values.
			scoreEvents[text] = evt;
			scoreList.Add(evt);
			return evt;
		}	
	}
	
	// Add score
	public void AddScore(string text, int score)
	{
		// Make sure it exists
		if(scoreEvents == null || scoreEvents[text] == null)
			RegisterEvent(text, 0, 0, 1);
		
		// Add
		DataScoreDisplay current = (DataScoreDisplay)scoreEvents[text];
		// Adds to the stored value; the possible score and multiplier stay as they are.
		current.score += score;
	}
	
	// Get Event List
	public ArrayList GetEvents()
	{
		// Check setup from other scores
		if(scoreList == null)
			return new ArrayList();
		
		// Return
		return scoreList;
	}
	
	// Get Event List Sorted
	public ArrayList GetEventsSorted()
	{
        // Check setup from other scores
		if(scoreList == null)
			return new ArrayList();
        
        // Clone list
        ArrayList listSorted = (ArrayList)scoreList.Clone();
        
        // Sort by score, highest first
        listSorted.Sort();
        
        // Return Result
        return listSorted;
	}
}
