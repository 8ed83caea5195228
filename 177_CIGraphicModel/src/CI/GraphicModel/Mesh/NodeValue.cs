// Result values on the finite-element mesh that the result views colour. Plain data: the renderer
// that paints them is not rebuilt.
namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// The value of a result at one mesh node; its <see cref="BaseValue.Ident"/> is the node's id.
  /// </summary>
  public class NodeValue : BaseValue
  {
    public NodeValue(int id, double value)
      : base(id, value)
    {
    }

    /// <summary>The node's id (the value's <see cref="BaseValue.Ident"/>).</summary>
    public int Id { get => Ident; set => Ident = value; }
  }
}
