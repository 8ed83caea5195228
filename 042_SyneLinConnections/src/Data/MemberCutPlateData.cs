using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A plate of a design member cut by another plate (UsedPlate), welded to it or not; the member
  /// app's operation (MemberCutPlateViewModel).
  /// </summary>
  [DataContract]
  public class MemberCutPlateData : ConnectionCmdData
  {
    [DataMember]
    public string PlateToModify { get; set; }

    [DataMember]
    public string UsedPlate { get; set; }

    [DataMember]
    public PlateSideCode RemainingPart { get; set; }

    [DataMember]
    public PlateSideCode CuttingSurface { get; set; }

    [DataMember]
    public PlateAdjustmentType PlateAdjustment { get; set; }

    [DataMember]
    public CutMethod Method { get; set; }

    [DataMember]
    public double Offset { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
