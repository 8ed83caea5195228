using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// The plate editor's changes to one bolt grid: the slotted holes of its generated bolts, in
  /// their order, and the bolts the user added.
  /// </summary>
  [DataContract]
  public class BoltGridEditorData
  {
    [Flags]
    public enum Flags
    {
      /// <summary>The grid's generated bolts are replaced by the user's bolts.</summary>
      ExplodeBoloGrid = 0x01,
      IgnoreBolts = 0x02
    }

    /// <summary>
    /// A new, empty grid record.
    /// </summary>
    public static BoltGridEditorData Default => new BoltGridEditorData
    {
      SlottedHoles = new List<SlottedHoleData>(),
      UserBolts = new List<BoltData>()
    };

    [DataMember]
    public Flags MyFlags { get; set; }

    [DataMember]
    public List<SlottedHoleData> SlottedHoles { get; set; }

    [DataMember]
    public List<BoltData> UserBolts { get; set; }
  }
}
