namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Read-only view of a grid of connectors (bolts) that the code checks work on.
  /// </summary>
  public interface IOpenConnectorGrid : IOpenGrid
  {
    bool ShearPlaneThread { get; }

    IConnectorProperties FastenerProperties { get; }
  }
}
