/// <summary>
/// Static collectibles only (not formation)
/// Indicates what dimensions this collectible should be active in
/// </summary>
public enum CollectibleDimension
{
  /// <summary>
  /// Both is 0, so unset collectibles are active in both dimensions.
  /// </summary>
  Both,     //can be collected in both dimensions, one or two per level
  Dream,    //can be collected in dream only
  Death,    //can be collected in death only
}
