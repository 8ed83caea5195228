using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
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

    /// <summary>The weld's material (its filler metal, or the steel that stands for it).</summary>
    IMaterial Material { get; }
  }
}
