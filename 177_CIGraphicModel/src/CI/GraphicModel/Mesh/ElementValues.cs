// Result values on the finite-element mesh that the result views colour. Plain data: the renderer
// that paints them is not rebuilt.
namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// The values at the vertices of a triangle or quadrangle face (see FaceNodeIndexes).
  /// </summary>
  public class ElementValues : ElementValuesBase
  {
    public ElementValues()
      : base(0)
    {
    }
  }
}
