/// <summary>
/// Mission goal kinds, Time or Score, valued 0 and 1.
/// </summary>
public enum MissionGoalType
{
	Time,
	Score,
}
