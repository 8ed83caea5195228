using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A concrete block under a base plate: its size beyond the plate, its depth, the contact under the plate, its concrete and the shear lug.
  /// </summary>
  [DataContract]
  public class ConcreteBlockData
  {
    [DataMember]
    public SyneLin.OpenModel.Parameters.NumberGroups FoundationBlockOffset { get; set; }

    [DataMember]
    public double FoundationBlockHeight { get; set; }

    [DataMember]
    public BasePlateContactType BasePlateContact { get; set; }

    [DataMember]
    public double BasePlateContactThickness { get; set; }

    [DataMember]
    public string MatConcreteName { get; set; }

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
  }
}
