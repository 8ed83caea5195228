using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A widener on a column's flange.
  /// </summary>
  [DataContract]
  public class ColumnWidenerData : PlateDataBase
  {
    [DataMember]
    public string ColumnPath { get; set; }

    [DataMember]
    public string ConnectedPlatePath { get; set; }

    [DataMember]
    public double Height { get; set; }

    [DataMember]
    public double Offset { get; set; }

    [DataMember]
    public PositionCode PositionCode { get; set; }

    [DataMember]
    public int SegmentPartCode { get; set; }

    [DataMember]
    public double ShapeParam1 { get; set; }

    [DataMember]
    public double ShapeParam2 { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }

    [DataMember]
    public PlateShapeCode WidenerShapeCode { get; set; }

    [DataMember]
    public double Width { get; set; }
  }
}
