// Result values on the finite-element mesh that the result views colour. Plain data: the renderer
// that paints them is not rebuilt.
namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// The values at the vertices of a polygon face, and the value at its centre.
  /// </summary>
  public class ElementPolyValues : ElementValuesBase
  {
    public ElementPolyValues()
      : base(0)
    {
    }

    public ElementPolyValues(int vertexCount)
      : base(vertexCount)
    {
    }

    public NodeValue CenterValue { get; set; }
  }
}
