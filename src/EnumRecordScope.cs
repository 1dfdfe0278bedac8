/// <summary>
/// Type of data behind a user's record
/// </summary>
public enum EnumRecordScope
{
	/// <summary>
	/// Level is still 0 and so stays the default value even though it is no longer used.
	/// </summary>
	Level,		//per run in a particular level (DEPRECATED)
	Game,		//combination of data in a given mode (primarily for mission based levels)
	Global, //global record
}
