using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The fasteners of an operation: their assembly, their layout in rows and columns or round a centre, their edge distances and, for anchors, their length and kind.
  /// </summary>
  [DataContract]
  public class FasteningData : IFastening
  {
    [DataMember]
    public string FastenerName { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups Rows { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups RowsNegative { get; set; }

    [DataMember]
    public ConnectorGridType RowsGridType { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PositionRelatedTo RowsPosition { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Symmetry RowsSymmetry { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups Cols { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups ColsNegative { get; set; }

    [DataMember]
    public ConnectorGridType ColsGridType { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PositionRelatedTo ColsPosition { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Symmetry ColsSymmetry { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PolarInputType PolarInput { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.PositionRelatedTo PolarPosition { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups Radii { get; set; }

    [DataMember]
    public CI.Common.Integers Counts { get; set; }

    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups Angles { get; set; }

    [DataMember]
    public SyneLin.OpenModel.CoordinateSystemMethod CoordinateSystem { get; set; }

    [DataMember]
    public bool IsCustomLcs { get; set; }

    [DataMember]
    public double CustomLcsAngle { get; set; }

    [DataMember]
    public System.Windows.Point CustomLcsPoint { get; set; }

    [DataMember]
    public List<double> TransverseEdgeDistance { get; set; }

    [DataMember]
    public List<double> LongitudinalEdgeDistance { get; set; }

    [DataMember]
    public double BoltStartOffest { get; set; }

    [DataMember]
    public double BoltEndOffset { get; set; }

    [DataMember]
    public BoltShearType BoltInteraction { get; set; }

    [DataMember]
    public bool ShearPlaneThread { get; set; }

    [DataMember]
    public UniqueType UniqueType { get; set; }

    [DataMember]
    public double AnchorLength { get; set; }

    [DataMember]
    public AnchorType AnchorTypeData { get; set; }

    [DataMember]
    public double AnchorTypeDataSize { get; set; }

    [DataMember]
    public PlateEditor.AnchoringEditorData2 EditorData { get; set; }
  }
}
