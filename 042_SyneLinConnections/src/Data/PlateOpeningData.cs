using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// An opening in a plate, with an optional stiffener round it.
  /// </summary>
  [DataContract]
  public class PlateOpeningData : ConnectionPartDataBase
  {
    [DataMember]
    public string MemberPath { get; set; }

    [DataMember]
    public double OffsetX { get; set; }

    [DataMember]
    public double OffsetY { get; set; }

    [DataMember]
    public bool OpeningStiffener { get; set; }

    [DataMember]
    public string OpeningStiffenerEdgeIndexes { get; set; }

    [DataMember]
    public string OpeningStiffenerMaterialName { get; set; }

    [DataMember]
    public double OpeningStiffenerThickness { get; set; }

    [DataMember]
    public WeldData OpeningStiffenerWeld { get; set; }

    [DataMember]
    public double OpeningStiffenerWidth { get; set; }

    [DataMember]
    public double Param1 { get; set; }

    [DataMember]
    public string Param11 { get; set; }

    [DataMember]
    public string Param12 { get; set; }

    [DataMember]
    public double Param2 { get; set; }

    [DataMember]
    public int Param21 { get; set; }

    [DataMember]
    public double Param3 { get; set; }

    [DataMember]
    public string PlatePath { get; set; }

    [DataMember]
    public PositionCode PositionCode { get; set; }

    [DataMember]
    public double Rotation { get; set; }

    [DataMember]
    public int ShapeCode { get; set; }
  }
}
