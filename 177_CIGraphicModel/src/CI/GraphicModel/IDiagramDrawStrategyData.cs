// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using CI.Geometry3D;

namespace CI.GraphicModel
{
  /// <summary>
  /// What a presenter hands the renderer to draw diagrams along a member: the diagrams, the
  /// member's coordinate system at a relative position, the normal they are drawn along and how.
  /// </summary>
  public interface IDiagramDrawStrategyData : IDrawStrategyData
  {
    ICollection<DiagramData> Diagrams { get; }
    IMatrix44 Matrix44(double dx);
    Vector3D Normal { get; }
    TypeDiagram TypeDiagram { get; }
  }
}
