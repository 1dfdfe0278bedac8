/// <summary>
/// Five score display styles, implicitly numbered 0 through 4.
/// </summary>
public enum ScoreDisplayFormat
{
  Default,
  Commas,
  Money,
  Time,
  Percent,
}
