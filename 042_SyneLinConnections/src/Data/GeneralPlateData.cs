using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A plate of a given shape placed on a member or plate, or anywhere.
  /// </summary>
  [DataContract]
  public class GeneralPlateData : PlateDataBase
  {
    [DataMember]
    public List<double> CoordSystem { get; set; }

    [DataMember]
    public SyneLin.GeometricItems.Region CustomGeometry { get; set; }

    [DataMember]
    public bool LocIsWelded { get; set; }

    [DataMember]
    public System.Windows.Media.Media3D.Point3D LocJointPoint { get; set; }

    [DataMember]
    public System.Windows.Media.Media3D.Point3D LocJointRotation { get; set; }

    [DataMember]
    public PositionCode LocLocation { get; set; }

    [DataMember]
    public string LocMemberPath { get; set; }

    [DataMember]
    public double LocPitch { get; set; }

    [DataMember]
    public string LocPlatePath { get; set; }

    [DataMember]
    public PlateRelatedTo LocRelatedTo { get; set; }

    [DataMember]
    public double LocRotation { get; set; }

    [DataMember]
    public SyneLin.Connections.Model.ConnectionPartType LocType { get; set; }

    [DataMember]
    public double LocXposition { get; set; }

    [DataMember]
    public double LocYposition { get; set; }

    [DataMember]
    public string OriginalModelId { get; set; }

    [DataMember]
    public int PlateEdgeInx { get; set; }

    [DataMember]
    public PlateShapeCode Shape { get; set; }

    [DataMember]
    public double ShapeParam1 { get; set; }

    [DataMember]
    public double ShapeParam2 { get; set; }

    [DataMember]
    public double ShapeParam3 { get; set; }

    [DataMember]
    public double ShapeParam4 { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
