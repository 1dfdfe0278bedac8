/// <summary>
/// Levels in gameplay
/// </summary>
public enum Hubs
{
  /// <summary>
  /// Values differ from the matching Levels members, so cast between them only by name.
  /// </summary>
  Hub1,
  Hub2,
  Hub3,
  Hub4
}
