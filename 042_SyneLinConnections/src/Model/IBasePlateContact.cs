namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The mortar layer between a base plate and its concrete block.
  /// </summary>
  public interface IBasePlateContact
  {
  }
}
