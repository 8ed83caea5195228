// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw polylines (a member's axis and the like): the
  /// polylines, the offset and turn of each polyline's ends, the offsets, turn and scales of the
  /// drawn profile and how far the drawing is set back from the polyline's ends.
  /// </summary>
  public interface IPolylineDrawStrategyData : IDrawStrategyData
  {
    IList<IPolyLine3D> Polyline { get; }
    Vector3D GetOffset(int index, bool begin);
    double GetRotation(int index, bool begin);
    double OffsetY { get; }
    double OffsetZ { get; }
    double RotationX { get; }
    double ScaleY { get; }
    double ScaleZ { get; }
    double OffsetBegin { get; }
    double OffsetEnd { get; }
  }
}
