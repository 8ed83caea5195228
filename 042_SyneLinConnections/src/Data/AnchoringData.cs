using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The fasteners of an operation laid out on grid lines: their assembly and, for anchors, their length and kind.
  /// </summary>
  [DataContract]
  public class AnchoringData
  {
    [DataMember]
    public string AnchorName { get; set; }

    [DataMember]
    public List<double> HorizontalGridLinesTop { get; set; }

    [DataMember]
    public List<double> HorizontalGridLinesBottom { get; set; }

    [DataMember]
    public List<double> VerticalGridLinesLeft { get; set; }

    [DataMember]
    public List<double> VerticalGridLinesRight { get; set; }

    [DataMember]
    public string Rows { get; set; }

    [DataMember]
    public string Cols { get; set; }

    [DataMember]
    public PositionCode ReferencePointPosition { get; set; }

    [DataMember]
    public ConnectorGridType GridType { get; set; }

    [DataMember]
    public bool ShearPlaneThread { get; set; }

    [DataMember]
    public BoltShearType ApplyBoltShearType { get; set; }

    [DataMember]
    public double AnchorLength { get; set; }

    [DataMember]
    public AnchorType AnchorTypeData { get; set; }

    [DataMember]
    public double AnchorTypeDataSize { get; set; }
  }
}
