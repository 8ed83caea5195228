using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// One buckling shape of a load case and its critical load factor.
  /// </summary>
  [DataContract]
  public class BucklingCheckData : BaseCheckResData
  {
    [DataMember]
    public int Shape { get; set; }

    [DataMember]
    public int ShapeInx { get; set; }

    [DataMember]
    public double BuckligLoadCoefficient { get; set; }
  }
}
