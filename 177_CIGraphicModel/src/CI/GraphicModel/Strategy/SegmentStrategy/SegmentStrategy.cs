namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// How the renderer draws a segment.
  /// </summary>
  public enum SegmentStrategy
  {
    SegmentStrategy,
    AlignedDimensionLine,
    StationingDimensionLine,
  }
}
