/// <summary>
/// When should this mission trigger
/// </summary>
public enum MissionTrigger
{
	Start,	//on level start
	End,	//at level end
  /// <summary>
  /// Notify fires during the level, unlike Start and End.
  /// </summary>
  Notify,  //at last second, display mid-level failure messages
}
