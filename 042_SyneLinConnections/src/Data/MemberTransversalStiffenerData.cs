using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Transversal stiffeners of a design member: NumberOfStiffeners plates, Delta apart, from
  /// PosOnMember, welded to the member's plate; the member app's operation
  /// (MemberTranStifViewModel).
  /// </summary>
  [DataContract]
  public class MemberTransversalStiffenerData : ConnectionCmdData
  {
    [DataMember]
    public string PlateId { get; set; }

    [DataMember]
    public string MaterialName { get; set; }

    [DataMember]
    public double Thickness { get; set; }

    [DataMember]
    public double Width { get; set; }

    [DataMember]
    public double PosOnMember { get; set; }

    [DataMember]
    public PositionCode Location { get; set; }

    [DataMember]
    public double Rotation { get; set; }

    [DataMember]
    public double OffsetTop { get; set; }

    [DataMember]
    public double OffsetBottom { get; set; }

    [DataMember]
    public int NumberOfStiffeners { get; set; }

    [DataMember]
    public double Delta { get; set; }

    [DataMember]
    public double Gap { get; set; }

    [DataMember]
    public bool ChamferCorners { get; set; }

    [DataMember]
    public double ChamferSize { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
