using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A plate that joins one member to another, welded or bolted.
  /// </summary>
  [DataContract]
  public class Plate2PlateData : EndPlateDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public WeldData FlangesWeld { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public string Member1 { get; set; }

    [DataMember]
    public string Member2 { get; set; }

    [DataMember]
    public PlateSizeMethodTypes PlateSizeMethod { get; set; }

    [DataMember]
    public double PositionOnMember1 { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
