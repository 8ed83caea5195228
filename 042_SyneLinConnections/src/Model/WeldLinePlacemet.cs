namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Where a weld line lies with respect to the parts it joins.
  /// </summary>
  public enum WeldLinePlacemet
  {
    Midline,
    Parallel,
    Perpendicular,
    OnConnectedPart
  }
}
