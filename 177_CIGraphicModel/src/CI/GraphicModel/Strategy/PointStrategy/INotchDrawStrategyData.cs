// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a notch at a member's end: the polyline it sits
  /// on, its kind and its upper and lower widths and height.
  /// </summary>
  public interface INotchDrawStrategyData : IDrawStrategyData
  {
    IList<IPolyLine3D> Polyline { get; }
    NotchType NotchType { get; }
    double NotchWidthUpper { get; }
    double NotchWidthLower { get; }
    double NotchHeight { get; }
  }
}
