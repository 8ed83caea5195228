// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using GALVENO.StructModel.Structure;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a point support: the support type in each of
  /// the six directions and the size of the symbol.
  /// </summary>
  public interface IPointSupportDrawStrategyData : IPointDrawStrategyData
  {
    SupportTypeInDirrection X { get; }
    SupportTypeInDirrection Y { get; }
    SupportTypeInDirrection Z { get; }
    SupportTypeInDirrection Rx { get; }
    SupportTypeInDirrection Ry { get; }
    SupportTypeInDirrection Rz { get; }
    double Size { get; }
  }
}
