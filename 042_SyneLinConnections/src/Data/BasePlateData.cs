using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A base plate of a column on a concrete block, with its anchors, the contact under it and the shear lug.
  /// </summary>
  [DataContract]
  public class BasePlateData : PlateDataBase
  {
    [DataMember]
    public AnchoringData Anchoring { get; set; }

    [DataMember]
    public BasePlateContactType BasePlateContact { get; set; }

    [DataMember]
    public string ColumnPath { get; set; }

    [DataMember]
    public CoordinateSystemType CoordSystem { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }

    [DataMember]
    public WeldData FlangesWeld { get; set; }

    [DataMember]
    public double FoundationBlockHeight { get; set; }

    [DataMember]
    public string FoundationBlockOffset { get; set; }

    [DataMember]
    public double InnerRadius { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public string MatConcreteName { get; set; }

    [DataMember]
    public double MortarJointThickness { get; set; }

    [DataMember]
    public double OffsetBottom { get; set; }

    [DataMember]
    public double OffsetLeft { get; set; }

    [DataMember]
    public double OffsetRight { get; set; }

    [DataMember]
    public double OffsetTop { get; set; }

    [DataMember]
    public ItemOrientation Orientation { get; set; }

    [DataMember]
    public double OuterRadius { get; set; }

    [DataMember]
    public PlateSizeMethodTypes PlateSizeMethod { get; set; }

    [DataMember]
    public double RotationOnZ { get; set; }

    [DataMember]
    public ShearForceTransferMethods ShearForceTransfer { get; set; }

    [DataMember]
    public string ShearIronCssName { get; set; }

    [DataMember]
    public double ShearIronLength { get; set; }

    [DataMember]
    public System.Windows.Point ShearIronPosition { get; set; }

    [DataMember]
    public double ShearIronRotation { get; set; }

    [DataMember]
    public WeldData ShearLugFlangesWeld { get; set; }

    [DataMember]
    public WeldData ShearLugWebsWeld { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
