// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel.Strategy.PolylineStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a member's check field: the member's polyline
  /// and the weight of the drawn line.
  /// </summary>
  public interface ICheckFieldDrawStrategyData : IPolylineDrawStrategyData
  {
    float LineWeight { get; }
  }
}
