/// <summary>
/// Mission kinds, ring or platform, implicitly valued 0 and 1.
/// </summary>
public enum MissionTypes
{
	ring,
	platform,
}
