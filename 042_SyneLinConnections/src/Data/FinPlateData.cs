using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A fin plate welded to one member and bolted to the web of another.
  /// </summary>
  [DataContract]
  public class FinPlateData : PlateDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public ConnectionType ConnectionType { get; set; }

    [DataMember]
    public bool CreateNotch { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public double Gap { get; set; }

    [DataMember]
    public double Height { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public string Member1 { get; set; }

    [DataMember]
    public string Member1Part { get; set; }

    [DataMember]
    public WeldData MemberWeld { get; set; }

    [DataMember]
    public double NotchOffset { get; set; }

    [DataMember]
    public double OffsetBottom { get; set; }

    [DataMember]
    public double OffsetTop { get; set; }

    [DataMember]
    public double Overlap { get; set; }

    [DataMember]
    public WeldData PlateWeld { get; set; }

    [DataMember]
    public PositionCode PositionCode { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PositionRelatedTo PositionRelatedTo { get; set; }

    [DataMember]
    public string RelatedMember { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart { get; set; }
  }
}
