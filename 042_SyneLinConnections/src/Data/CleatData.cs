using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A cleat (an angle) that joins members, bolted or welded on each leg.
  /// </summary>
  [DataContract]
  public class CleatData : ConnectionPartDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public AnchoringData Anchoring2 { get; set; }

    [DataMember]
    public bool BehindMemberPlate { get; set; }

    [DataMember]
    public string ConnectedMember2Part { get; set; }

    [DataMember]
    public string ConnectedMember2Path { get; set; }

    [DataMember]
    public string ConnectedMemberPart { get; set; }

    [DataMember]
    public string ConnectedMemberPath { get; set; }

    [DataMember]
    public string ConnectedPlatePath { get; set; }

    [DataMember]
    public string ConnectedToMemberPath { get; set; }

    [DataMember]
    public string ConnectedToPlatePath { get; set; }

    [DataMember]
    public CleatConnectionType ConnectionType { get; set; }

    [DataMember]
    public bool CreateNotch { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public FasteningData Fastening2 { get; set; }

    [DataMember]
    public double Length { get; set; }

    [DataMember]
    public double NotchOffset { get; set; }

    [DataMember]
    public double Offset { get; set; }

    [DataMember]
    public double OffsetTop { get; set; }

    [DataMember]
    public PositionCode Position { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PositionRelatedTo PositionRelatedTo { get; set; }

    [DataMember]
    public bool ProfileConversely { get; set; }

    [DataMember]
    public string ProfileName { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart2 { get; set; }

    [DataMember]
    public bool SameBoltsOnLegs { get; set; }

    [DataMember]
    public double Shift { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }

    [DataMember]
    public WeldData Weld2 { get; set; }

    /// <summary>The script that a template's settings give the cleat's bolts (BoltReinforcementScript).</summary>
    [DataMember]
    public string ActionScript { get; set; }
  }
}
