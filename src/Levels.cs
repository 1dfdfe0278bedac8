/// <summary>
/// Levels in gameplay
/// </summary>
public enum Levels
{
	/// <summary>
	/// Hub1 here is 5, not 0 as in Hubs.
	/// </summary>
	Pregame,
	Login,
	HubLoad,
	Title,
	Animatic,
	Hub1,
	Hub2,
	Hub3,
	Hub4,
}
