using System.Runtime.Serialization;
using System.Windows;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// A bolt the user placed in the plate editor: its point in the plate's plane, its hole and
  /// the index of the bolt grid it belongs to.
  /// </summary>
  [DataContract]
  public class BoltData
  {
    [DataMember]
    public Point Node { get; set; }

    [DataMember]
    public SlottedHoleData SlottedHole { get; set; }

    [DataMember]
    public int BoltGridIndex { get; set; }
  }
}
