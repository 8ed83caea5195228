using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A gusset plate between members, placed by its shape and position, with its connection to each member.
  /// </summary>
  [DataContract]
  public class GussetData : PlateDataBase
  {
    [DataMember]
    public string BottomObjectPath { get; set; }

    [DataMember]
    public string ConnectedMemberPath { get; set; }

    [DataMember]
    public string ConnectedPlatePath { get; set; }

    [DataMember]
    public ConnectedToType ConnectedTo { get; set; }

    [DataMember]
    public string ConnectedToPlatePath { get; set; }

    [DataMember]
    public PositionCode ConnectionAlignment { get; set; }

    [DataMember]
    public double ConnectionGap { get; set; }

    [DataMember]
    public GussetNotchType ConnectionNotch { get; set; }

    [DataMember]
    public double ConnectionNotchGap { get; set; }

    [DataMember]
    public ConnectionType ConnectionType { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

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
    public WeldData PlateWeld { get; set; }

    [DataMember]
    public double PlateWidth { get; set; }

    [DataMember]
    public string SideObjectPath { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
