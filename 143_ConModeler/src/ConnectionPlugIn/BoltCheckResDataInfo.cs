using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Design resistances of one bolt or anchor, shown once per connector beside its load case results.
  /// </summary>
  [DataContract]
  public class BoltCheckResDataInfo : BaseCheckResData
  {
    [DataMember]
    public double AnchorStiffness { get; set; }

    [DataMember]
    public double BoltPreloadedForce { get; set; }

    [DataMember]
    public double BoltPunchingResistance { get; set; }

    [DataMember]
    public double BoltShearResistance { get; set; }

    [DataMember]
    public double BoltShearResistanceAnchor { get; set; }

    [DataMember]
    public double BoltShearResistanceTension { get; set; }

    [DataMember]
    public double BoltTensionResistance { get; set; }

    [DataMember]
    public double CompressionResistance { get; set; }

    [DataMember]
    public double MomentResistance { get; set; }

    [DataMember]
    public double SlipResistanceCoeff { get; set; }

    [DataMember]
    public double StandOffGap { get; set; }
  }
}
