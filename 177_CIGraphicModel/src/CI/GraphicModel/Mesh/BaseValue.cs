// Result values on the finite-element mesh that the result views colour. Plain data: the renderer
// that paints them is not rebuilt.
namespace CI.GraphicModel.Mesh
{
  /// <summary>
  /// A result value tied to one mesh item by its id (its <see cref="Ident"/>).
  /// </summary>
  public class BaseValue
  {
    public BaseValue(int ident, double value)
    {
      Ident = ident;
      Value = value;
    }

    /// <summary>The id of the item the value belongs to.</summary>
    public int Ident { get; set; }

    public double Value { get; set; }
  }
}
