/// <summary>
/// Indicates the success criteria of a platform mission
/// </summary>
public enum PlatformMissionMode
{
	/// <summary>
	/// Unordered is 0 here, the reverse of the Ordered-first mission modes.
	/// </summary>
	Unordered,	//any platforms will do
	Ordered,	//must land on the platforms in exact order
}
