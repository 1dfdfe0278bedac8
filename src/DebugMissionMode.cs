/// <summary>
/// The ring mission's order of passing through rings
/// </summary>
public enum DebugMissionMode
{
	/// <summary>
	/// Its order matches CollectibleMissionMode, not PlatformMissionMode.
	/// </summary>
	Ordered,    //must pass through rings in assigned order
	Unordered,	//can pass in any order
}
