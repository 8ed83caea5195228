namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Shear lug welded under a base plate.
  /// </summary>
  public interface IShearIron
  {
  }
}
