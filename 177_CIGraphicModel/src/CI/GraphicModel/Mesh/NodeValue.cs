// Result values on the finite-element mesh that the result views colour. Plain data: the renderer
// that paints them is not rebuilt.
namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// The value of a result at one mesh node.
  /// </summary>
  public class NodeValue
  {
    public NodeValue(int id, double value)
    {
      Id = id;
      Value = value;
    }

    public int Id { get; set; }
    public double Value { get; set; }
  }
}
