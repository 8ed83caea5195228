using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Read-only view of a weld that the code checks work on.
  /// </summary>
  public interface IOpenWeld
  {
    int UniqueId { get; }

    string Name { get; }

    double Size { get; }

    WeldTypeCode WeldType { get; }

    IList<IWeldable> ConnectedParts { get; }
  }
}
