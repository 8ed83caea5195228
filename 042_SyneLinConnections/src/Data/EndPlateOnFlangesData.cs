using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// End plates on a member's flanges, with their stiffeners.
  /// </summary>
  [DataContract]
  public class EndPlateOnFlangesData : EndPlateDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public double BeamEndPlateOffsetBottom { get; set; }

    [DataMember]
    public double BeamEndPlateOffsetLeft { get; set; }

    [DataMember]
    public double BeamEndPlateOffsetRight { get; set; }

    [DataMember]
    public double BeamEndPlateOffsetTop { get; set; }

    [DataMember]
    public double BeamEndPlateThickness { get; set; }

    [DataMember]
    public PlateSizeMethodTypes BeamPlateSize { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public bool HeightAutomatic { get; set; }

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
    public string RelatedMember { get; set; }

    [DataMember]
    public bool StiffenerChamferCorners { get; set; }

    [DataMember]
    public double StiffenerChamferSize { get; set; }

    [DataMember]
    public string StiffenerMaterialName { get; set; }

    [DataMember]
    public double StiffenerThickness { get; set; }

    [DataMember]
    public EndPlateStiffener StiffenerType { get; set; }

    [DataMember]
    public WeldData StiffenerWeld { get; set; }
  }
}
