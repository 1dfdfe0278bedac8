using UnityEngine;
using System.Globalization;

/// <summary>
/// One scored event, as ScoreKeeper logs it for the game, the level and its combo.
/// </summary>
public class DataScoreEvent
{
	public string type;
	public string variant;
	public int points;
	public int combo;
	public Vector3 position;
	public float levelTime;
	public float gameTime;
	public string levelID;
	
	public DataScoreEvent(string type, string variant, int points, int combo, Vector3 position, float levelTime, float gameTime, string levelID)
	{
		this.type = type;
		this.variant = variant;
		this.points = points;
		this.combo = combo;
		this.position = position;
		this.levelTime = levelTime;
		this.gameTime = gameTime;
		this.levelID = levelID;
	}
	
	// One entry of the level log, comma separated; the log puts '|' between entries.
	override public string ToString()
	{
		return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4:0.##},{5:0.##},{6:0.##},{7:0.00},{8:0.00},{9}",
			type, variant, points, combo, position.x, position.y, position.z, levelTime, gameTime, levelID);
	}
}
