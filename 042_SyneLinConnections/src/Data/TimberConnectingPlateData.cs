using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A steel plate inserted in a timber member and the tongue plate and lid that connect it, with their fasteners.
  /// </summary>
  [DataContract]
  public class TimberConnectingPlateData : PlateDataBase
  {
    [DataMember]
    public string BottomObjectPath { get; set; }

    [DataMember]
    public string ConPltMaterialName { get; set; }

    [DataMember]
    public string ConnectedMemberPath { get; set; }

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
    public double ConnectionTongueWidth { get; set; }

    [DataMember]
    public ConnectionType ConnectionType { get; set; }

    [DataMember]
    public double ConnectionXposition { get; set; }

    [DataMember]
    public FasteningData Fastening1 { get; set; }

    [DataMember]
    public FasteningData Fastening2 { get; set; }

    [DataMember]
    public FasteningData FasteningOnInsertedPlate { get; set; }

    [DataMember]
    public FasteningData FasteningOnTonguePlate { get; set; }

    [DataMember]
    public double InsertedPlateBoltEndOffset { get; set; }

    [DataMember]
    public double InsertedPlateSurfaceOffset { get; set; }

    [DataMember]
    public double InsertedPlateThickness { get; set; }

    [DataMember]
    public WeldData InsertedPlateToLidWeld { get; set; }

    [DataMember]
    public double InsideWeldLength { get; set; }

    [DataMember]
    public WeldData NewGussetPlateWeld { get; set; }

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
    public double PlateWidth { get; set; }

    [DataMember]
    public AddedMemberPartCode RemainingPart { get; set; }

    [DataMember]
    public string SideObjectPath { get; set; }

    [DataMember]
    public TimberConnectedToType TimberConnectedToType { get; set; }

    [DataMember]
    public TimberInsertedPlateType TimberInsertedPlateType { get; set; }

    [DataMember]
    public TimberTonguePlateType TimberTonguePlateType { get; set; }

    [DataMember]
    public WeldData TonguePlateToLidWeld { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
