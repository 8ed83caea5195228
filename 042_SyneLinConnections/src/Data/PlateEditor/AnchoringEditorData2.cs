using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// The plate editor's changes to the bolt grids of a plate, one record a grid in the order of
  /// the plate's grids.
  /// </summary>
  [DataContract]
  public class AnchoringEditorData2
  {
    /// <summary>
    /// A new record with no grids.
    /// </summary>
    public static AnchoringEditorData2 Default => new AnchoringEditorData2 { BoltGrids = new List<BoltGridEditorData>() };

    [DataMember]
    public List<BoltGridEditorData> BoltGrids { get; set; }
  }
}
