using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// An end plate welded to one member and bolted or welded to another, with an optional backing plate and notch.
  /// </summary>
  [DataContract]
  public class EndPlateData : EndPlateDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public double BackingPlateOffset { get; set; }

    [DataMember]
    public double BackingPlateOffsetBottom { get; set; }

    [DataMember]
    public double BackingPlateOffsetTop { get; set; }

    [DataMember]
    public double BackingPlateThickness { get; set; }

    [DataMember]
    public bool CreateNotch { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public bool IsBackingPlate { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public string Member1 { get; set; }

    [DataMember]
    public string Member2 { get; set; }

    [DataMember]
    public WeldData MemberFlangesWeld { get; set; }

    [DataMember]
    public WeldData MemberWeld { get; set; }

    [DataMember]
    public WeldData PlateWeld { get; set; }

    [DataMember]
    public double NotchOffset { get; set; }

    [DataMember]
    public string RelatedMember { get; set; }

    [DataMember]
    public string RelatedPlate { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart1 { get; set; }
  }
}
