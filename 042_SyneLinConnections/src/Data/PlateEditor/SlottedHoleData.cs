using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// A slotted hole: its angle in the plate and its length as a factor of the hole diameter.
  /// </summary>
  [DataContract]
  public class SlottedHoleData
  {
    [DataMember]
    public double Angle { get; set; }

    [DataMember]
    public double SizeFactor { get; set; }
  }
}
