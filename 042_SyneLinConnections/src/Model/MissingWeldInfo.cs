using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate that touches another plate with no weld between them: the plate whose edge touches
  /// (and the index of that edge), the plate whose surface is touched (and the index of that
  /// surface), and the weld the pair is proposed to get.
  /// </summary>
  public class MissingWeldInfo
  {
    public IPlate EdgePlate { get; set; }

    public int EdgeIndex { get; set; }

    public IPlate SurfacePlate { get; set; }

    public int SurfaceIndex { get; set; }

    /// <summary>
    /// Size of the proposed weld.
    /// </summary>
    public double WeldSize { get; set; }

    public WeldTypeCode WeldTypeCode { get; set; }

    /// <summary>
    /// The edge plate is a wall of a hollow or uncoiled section.
    /// </summary>
    public bool IsHollow_OrUncoiledSection { get; set; }
  }
}
