using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Fatigue check of a bolt or anchor: the normal and shear stress ranges of a load case.
  /// </summary>
  [DataContract]
  public class FatigueBoltCheckResData : BaseCheckResData
  {
    [DataMember]
    public string BoltAssemblyName { get; set; }

    [DataMember]
    public double NormalStress { get; set; }

    [DataMember]
    public double ShearStress { get; set; }
  }
}
