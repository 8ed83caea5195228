using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Weld between weldable parts.
  /// </summary>
  public interface IWeld : IConnectionPart
  {
    IList<IWeldable> ConnectedParts { get; }

    WeldTypeCode WeldType { get; set; }

    double Size { get; set; }

    IWeldGeometry Geometry { get; set; }

    WeldLinePlacemet Placement { get; set; }

    IWeld Clone();
  }
}
