// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw an aligned dimension.
  /// </summary>
  public interface IAlignedDimensionDrawStrategyData
  {
    ISegment3D DimensionGeometry { get; }
  }
}
