using UnityEngine;

/// <summary>
/// A named bonus: its points, and the text ScoreKeeper shows for it.
/// </summary>
[System.Serializable]
public class DataScoreBonus
{
	public string name;
	public string display;
	public string description;
	public int points;
}
