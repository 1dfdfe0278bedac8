/// <summary>
/// The mission collectible's order of collection
/// </summary>
public enum CollectibleMissionMode
{
	/// <summary>
	/// Same values as the other mission modes, but the order of members differs between them.
	/// </summary>
	Ordered,    //must collect in the specified order
	Unordered,	//can collect in any order
}
