// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a lateral-torsional restraint along a part of a
  /// member: its orientation, the spacing, size and length of its symbols, its local axes, where
  /// it begins and ends, and the member's cross-section outline.
  /// </summary>
  public interface IRestraintLineDrawStrategyData : IPolylineDrawStrategyData
  {
    LTBRestraintOrientation Orientation { get; }
    double Spacing { get; }
    double Radius { get; }
    double Length { get; }
    IList<IPolyLine3D> Member1DCrossSection { get; }
    Vector3D LocalX { get; }
    Vector3D LocalY { get; }
    IPointOnLine Begin { get; }
    IPointOnLine End { get; }
    IMember1D RestrainedMember { get; }
  }
}
