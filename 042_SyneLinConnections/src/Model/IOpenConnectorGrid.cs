using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Read-only view of a grid of connectors (bolts) that the code checks work on.
  /// </summary>
  public interface IOpenConnectorGrid
  {
    int UniqueId { get; }

    IMatrix44 LCS { get; }

    IList<IConnector> Fasteners { get; }

    IList<IOpenConnectorGridPart> ConnectedParts { get; }

    bool ShearPlaneThread { get; }
  }
}
