/// <summary>
/// Two unlock kinds, Normal and Expert, valued 0 and 1.
/// </summary>
public enum EnumUnlockType
{
	Normal,
	Expert,
}
