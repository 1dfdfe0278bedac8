/// <summary>
/// References the two different dimensions in GameLevel
/// </summary>
public enum Dimensions
{
  red,
  dream = Dimensions.red,
  /// <summary>
  /// blue is 2 while red is 0, so the values are not a plain 0, 1 sequence.
  /// </summary>
  blue = 2,
  death = Dimensions.blue,
}
