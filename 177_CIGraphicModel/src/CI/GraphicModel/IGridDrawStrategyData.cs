// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Windows.Media;
using CI.Geometry3D;
using GALVENO.GADrawingEntities;

namespace CI.GraphicModel
{
  /// <summary>
  /// What a presenter hands the renderer to draw a grid: the line pattern, the number of lines in
  /// x and y, each line's polyline, label, thickness and colour, and the labels' size and shift.
  /// </summary>
  public interface IGridDrawStrategyData : IDrawStrategyData
  {
    LinePattern LinePattern { get; }
    int GridLineCountX { get; }
    int GridLineCountY { get; }
    double LabelSize { get; }
    double LabelShift { get; }
    bool IsShowDimension { get; }
    GridLineType GetGridPolylineAlongX(int index, ref IPolyLine3D polyline);
    GridLineType GetGridPolylineAlongY(int index, ref IPolyLine3D polyline);
    LabelPosition GetGridLabelAlongX(int index, ref string label);
    LabelPosition GetGridLabelAlongY(int index, ref string label);
    float GetGridLineThicknessX(int index);
    float GetGridLineThicknessY(int index);
    Color GetGridLineColorX(int index);
    Color GetGridLineColorY(int index);
  }
}
