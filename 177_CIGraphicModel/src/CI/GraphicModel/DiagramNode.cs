// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using CI.Geometry3D;

namespace CI.GraphicModel
{
  /// <summary>
  /// A node of a diagram along a member: its relative position on the member, the direction the
  /// value is drawn in and the value.
  /// </summary>
  public class DiagramNode
  {
    public double RelDx { get; set; }

    public Vector3D Direction { get; set; }

    public double Value { get; set; }
  }
}
