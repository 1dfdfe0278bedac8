/// <summary>
/// The ring mission's order of passing through rings
/// </summary>
public enum RingMissionMode
{
	/// <summary>
	/// Lowercase names; unordered is 0, as in PlatformMissionMode.
	/// </summary>
	unordered,  //can pass in any order
	ordered,    //must pass through rings in assigned order
}
