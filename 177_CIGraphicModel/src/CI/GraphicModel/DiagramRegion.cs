// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Windows.Media;

namespace CI.GraphicModel
{
  /// <summary>
  /// A region of a diagram: the colour its values are drawn in up to its bound.
  /// </summary>
  public class DiagramRegion
  {
    public DiagramRegion(Color color, double bound)
    {
      Color = color;
      Bound = bound;
    }

    public Color Color { get; }

    public double Bound { get; }
  }
}
