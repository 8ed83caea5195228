using System.Windows;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Read-only view of a plate that a connector grid passes through.
  /// </summary>
  public interface IOpenConnectorGridPart
  {
    IOpenPlate Plate { get; }

    Point InsertionPoint { get; }
  }
}
