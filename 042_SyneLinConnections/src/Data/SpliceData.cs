using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Splice plates across a member's joint, bolted or welded, with an optional backing plate.
  /// </summary>
  [DataContract]
  public class SpliceData : PlateDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public double B1 { get; set; }

    [DataMember]
    public double B2 { get; set; }

    [DataMember]
    public double BackingPlateOffset { get; set; }

    [DataMember]
    public double BackingPlateThickness { get; set; }

    [DataMember]
    public string ConnectedPlatePath { get; set; }

    [DataMember]
    public ConnectedToType ConnectedTo { get; set; }

    [DataMember]
    public ConnectionType ConnectionType { get; set; }

    [DataMember]
    public string ExistingSplicePath { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public double Gap { get; set; }

    [DataMember]
    public double Height { get; set; }

    [DataMember]
    public bool IsBackingPlate { get; set; }

    [DataMember]
    public bool IsSymmetrical { get; set; }

    [DataMember]
    public string Member2Path { get; set; }

    [DataMember]
    public string MemberPath { get; set; }

    [DataMember]
    public PlateSideCode NewSplicePosition { get; set; }

    [DataMember]
    public double Offset1 { get; set; }

    [DataMember]
    public double Offset2 { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PositionRelatedTo PositionRelatedTo { get; set; }

    [DataMember]
    public double TopOfSteelOffset { get; set; }

    [DataMember]
    public WeldData TransversalWeld { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
