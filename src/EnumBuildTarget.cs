/// <summary>
/// Two build target values, implicitly numbered 0 and 1.
/// </summary>
public enum EnumBuildTarget
{
  Evvivan,
  Shockwave,
}
