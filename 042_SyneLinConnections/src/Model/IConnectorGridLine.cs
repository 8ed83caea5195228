namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A line of a connector grid; a connector stands where two lines cross.
  /// </summary>
  public interface IConnectorGridLine
  {
  }
}
