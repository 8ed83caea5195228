// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw shear studs along a polyline: their spacing and
  /// the diameters and heights of the shank and the head.
  /// </summary>
  public interface IStudsDrawStrategyData : IPolylineDrawStrategyData
  {
    double Spacing { get; }
    double DiameterMain { get; }
    double DiameterHead { get; }
    double HeightMain { get; }
    double HeightHead { get; }
  }
}
