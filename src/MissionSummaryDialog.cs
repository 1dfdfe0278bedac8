/// <summary>
/// Type of dialog style to display in the mission summary
/// </summary>
public enum MissionSummaryDialog
{
	Start,	//mission start
	Results, //mission results
	Daily, //daily leaderboard
	AllTime,  //all time leaderboard
	Player, //player status / trophies / etc
	/// <summary>
	/// None is last, so it is not the default value 0.
	/// </summary>
	None, //no dialog to display
}
