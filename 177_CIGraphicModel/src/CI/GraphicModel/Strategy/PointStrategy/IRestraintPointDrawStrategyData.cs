// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a lateral-torsional restraint at a point of a
  /// member: its kind and orientation, its symbol size, its repetition along the member and the
  /// member's cross-section outline.
  /// </summary>
  public interface IRestraintPointDrawStrategyData : IPointDrawStrategyData
  {
    LTBRestraintOrientation Orientation { get; }
    LTBRestraintType RestraintType { get; }
    double Radius { get; }
    double Length { get; }
    bool IsRepeated { get; }
    int RepeatN { get; }
    bool IsDistributed { get; }
    double Distance { get; }
    IList<IPolyLine3D> Member1DCrossSection { get; }
    IMember1D RestrainedMember { get; }
  }
}
