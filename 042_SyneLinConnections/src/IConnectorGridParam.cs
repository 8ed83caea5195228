using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// The script result of a connector grid operation: its kind, its fastener layout, the plates it
  /// joins and the anchor grid it lies over.
  /// </summary>
  public interface IConnectorGridParam
  {
    int OperationId { get; }

    Fastener FastenerType { get; }

    FasteningData Fastening { get; }

    IEnumerable<IPlate> ConnectedPlates { get; }

    string SelectAnchorGridUnderlaying { get; }
  }
}
