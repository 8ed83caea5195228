using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Ribs welded on a plate and a member, one or many round it.
  /// </summary>
  [DataContract]
  public class RibData : PlateDataBase
  {
    [DataMember]
    public string BottomPlatePath { get; set; }

    [DataMember]
    public double Delta { get; set; }

    [DataMember]
    public double FirstRibAzimuth { get; set; }

    [DataMember]
    public double Height { get; set; }

    [DataMember]
    public int IncludeFirstCode { get; set; }

    [DataMember]
    public bool IsLastRib { get; set; }

    [DataMember]
    public int NumberOfRibs { get; set; }

    [DataMember]
    public double Offset { get; set; }

    [DataMember]
    public PositionCode Placement { get; set; }

    [DataMember]
    public int RadialRibCount { get; set; }

    [DataMember]
    public double RibAngle { get; set; }

    [DataMember]
    public PlateShapeCode ShapeCode { get; set; }

    [DataMember]
    public double ShapeParam1 { get; set; }

    [DataMember]
    public double ShapeParam2 { get; set; }

    [DataMember]
    public PlateSideCode SideCode { get; set; }

    [DataMember]
    public string SideMemberPath { get; set; }

    [DataMember]
    public string SidePlatePath { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }

    [DataMember]
    public double Width { get; set; }
  }
}
