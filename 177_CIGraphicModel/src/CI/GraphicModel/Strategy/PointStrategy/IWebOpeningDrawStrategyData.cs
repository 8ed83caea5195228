// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw an opening in a member's web: its shape, its
  /// place on the member, its eccentricity from the web's centre and its size.
  /// </summary>
  public interface IWebOpeningDrawStrategyData : IPointDrawStrategyData
  {
    WebOpeningShape WebOpeningShape { get; }
    IPointOnLine WebOpeningXPosition { get; }
    double WebOpeningExcentricityZ { get; }
    double WebOpeningWidth { get; }
    double WebOpeningHeight { get; }
    double WebOpeningRadius { get; }
  }
}
