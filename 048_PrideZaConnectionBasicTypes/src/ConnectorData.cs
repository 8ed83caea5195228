using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// The fasteners a check calculator works on: the bolt or anchor grids and each fastener's
  /// local coordinate system, keyed by the fastener's unique id.
  /// </summary>
  public class ConnectorData
  {
    public IDictionary<int, IMatrix44> BoltsLCS { get; set; }

    public IEnumerable<IOpenConnectorGrid> Grids { get; set; }

    public IEnumerable<IOpenAnchorGrid> AnchorGrids { get; set; }
  }
}
