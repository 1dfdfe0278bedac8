/// <summary>
/// LeftOnly: All itens will go on the left side of the track, special handling to exclude apatosaurus as his height is too much of an issue
/// Both: spawns in either of the 4 positions, uses special logic to not invalidate the rider mission for apatosaurs and broncosaurs
/// </summary>
public enum GauntletSpawnSide
{
  /// <summary>
  /// Only these two spawn rules exist; the summary above explains both.
  /// </summary>
  LeftOnly,
  Both,
}
