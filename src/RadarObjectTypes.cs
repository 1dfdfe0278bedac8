/// <summary>
/// Four radar object kinds, implicitly numbered 0 through 3.
/// </summary>
public enum RadarObjectTypes
{
  MissionStart,
  MissionEnd,
  MissionObjective,
  Apatosaurus,
}
