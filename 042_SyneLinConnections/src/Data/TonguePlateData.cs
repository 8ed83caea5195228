using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A tongue plate inserted in a tube and the lid that closes it, welded or bolted to a member.
  /// </summary>
  [DataContract]
  public class TonguePlateData : PlateDataBase
  {
    [DataMember]
    public string BottomObjectPath { get; set; }

    [DataMember]
    public string ConPltMaterialName { get; set; }

    [DataMember]
    public string ConnectedMemberPath { get; set; }

    [DataMember]
    public ConnectedToType ConnectedTo { get; set; }

    [DataMember]
    public string ConnectedToPlatePath { get; set; }

    [DataMember]
    public PositionCode ConnectionAlignment { get; set; }

    [DataMember]
    public string ConnectionLidOffsets { get; set; }

    [DataMember]
    public PlateShapeCode ConnectionLidShape { get; set; }

    [DataMember]
    public double ConnectionLidThickness { get; set; }

    [DataMember]
    public double ConnectionOverlap { get; set; }

    [DataMember]
    public double ConnectionTongueExcentricity { get; set; }

    [DataMember]
    public double ConnectionTongueLength { get; set; }

    [DataMember]
    public TongueType ConnectionTongueType { get; set; }

    [DataMember]
    public double ConnectionTongueWidth { get; set; }

    [DataMember]
    public ConnectionType ConnectionType { get; set; }

    [DataMember]
    public double ConnectionXposition { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public double InsideWeldLength { get; set; }

    [DataMember]
    public WeldData LidWeld { get; set; }

    [DataMember]
    public double PlateAngle { get; set; }

    [DataMember]
    public double PlateHeight { get; set; }

    [DataMember]
    public double PlatePositionX { get; set; }

    [DataMember]
    public PlateShapeCode PlateShapeCode { get; set; }

    [DataMember]
    public double PlateShapeParam1 { get; set; }

    [DataMember]
    public double PlateShapeParam2 { get; set; }

    [DataMember]
    public double PlateThickness { get; set; }

    [DataMember]
    public WeldData PlateWeld { get; set; }

    [DataMember]
    public double PlateWidth { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart { get; set; }

    [DataMember]
    public string SideObjectPath { get; set; }

    [DataMember]
    public WeldData TonguePlateWeld { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
