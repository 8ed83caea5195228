// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a slider (a support sliding along a line): its
  /// radius, the heights of its three parts and the number of slices of its round parts.
  /// </summary>
  public interface ISliderDrawStrategyData : IPointDrawStrategyData
  {
    double Radius { get; }
    double Height1 { get; }
    double Height2 { get; }
    double Height3 { get; }
    int Slices { get; }
  }
}
