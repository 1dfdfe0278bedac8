/// <summary>
/// Types of portals in the levels
/// </summary>
public enum PortalType
{
	/// <summary>
	/// OneWay is 0, the default.
	/// </summary>
	OneWay,	//one way trip to the other dimension on the portal's associated map
	TwoWay, //two way trip to and from the other dimension
}
