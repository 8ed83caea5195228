namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// How the renderer draws a polyline item.
  /// </summary>
  public enum PolylineStrategyTypes
  {
    BasicOutline,
    CssOutline,
    ReinforcementAssemblyStrategy,
    RestraintLineDrawStrategy,
    ShareExistingPolylineStrategy,
    SteelMemberDataDrawStrategy,
    StudsDrawStrategy,
  }
}
