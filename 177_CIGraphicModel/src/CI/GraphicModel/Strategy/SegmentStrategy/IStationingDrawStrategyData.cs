// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a stationing: its parts, each a segment with the
  /// stationing's length at its end.
  /// </summary>
  public interface IStationingDrawStrategyData
  {
    int StationingCount { get; }
    ISegment3D GetStationingSegmentData(int index, ref double length);
  }
}
