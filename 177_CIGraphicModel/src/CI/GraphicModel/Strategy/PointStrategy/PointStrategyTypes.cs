namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// How the renderer draws a point item. SPHERE and Sphere are both used by the parts.
  /// </summary>
  public enum PointStrategyTypes
  {
    Default,
    BasePointStrategy,
    CUBE,
    Circle,
    JustMarker,
    NotchDrawStrategy,
    OnRegion,
    PointArrowsXYZ,
    Restraint,
    SPHERE,
    SliderDrawStrategy,
    Sphere,
    Support,
    WebOpening,
    XYZ,
  }
}
