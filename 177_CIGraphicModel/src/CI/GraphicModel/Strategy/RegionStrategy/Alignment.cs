// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// Where a region's thickness lies against its outline's plane.
  /// </summary>
  public enum Alignment
  {
    Top,
    Center,
    Bottom,
  }
}
