using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Read-only view of a grid of fasteners and the plates they pass through, for the code checks.
  /// </summary>
  public interface IOpenGrid
  {
    int UniqueId { get; }

    IMatrix44 LCS { get; }

    IList<IConnector> Fasteners { get; }

    IList<IOpenConnectorGridPart> ConnectedParts { get; }
  }
}
