using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// An opening (or a row of CountX openings, DeltaX apart) cut in a plate of a design member, with
  /// an optional stiffener round it; the member app's operation (MemberOpeningViewModel).
  /// </summary>
  [DataContract]
  public class MemberOpeningData : ConnectionCmdData
  {
    [DataMember]
    public string MemberPath { get; set; }

    [DataMember]
    public string PlatePath { get; set; }

    [DataMember]
    public PlateShapeCode Shape { get; set; }

    [DataMember]
    public PositionCode PositionCode { get; set; }

    [DataMember]
    public int CountX { get; set; }

    [DataMember]
    public double DeltaX { get; set; }

    [DataMember]
    public double Param1 { get; set; }

    [DataMember]
    public double Param2 { get; set; }

    [DataMember]
    public double Param3 { get; set; }

    [DataMember]
    public string Param11 { get; set; }

    [DataMember]
    public string Param12 { get; set; }

    [DataMember]
    public int Param21 { get; set; }

    [DataMember]
    public double OffsetX { get; set; }

    [DataMember]
    public double OffsetY { get; set; }

    [DataMember]
    public double Rotation { get; set; }

    [DataMember]
    public bool OpeningStiffener { get; set; }

    [DataMember]
    public double OpeningStiffenerThickness { get; set; }

    [DataMember]
    public double OpeningStiffenerWidth { get; set; }

    [DataMember]
    public WeldData OpeningStiffenerWeld { get; set; }
  }
}
