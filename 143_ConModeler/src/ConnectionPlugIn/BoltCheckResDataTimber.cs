using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Forces and resistances of a bolt in a timber connection.
  /// </summary>
  [DataContract]
  public class BoltCheckResDataTimber : BaseCheckResData
  {
    /// <summary>
    /// Data copy from BoltCheckResDataTimber object (from) to BoltCheckResDataTimber object (to).
    /// </summary>
    public static void Copy(BoltCheckResDataTimber from, BoltCheckResDataTimber to)
    {
      to.CopyPropertiesFrom(from);
    }

    public BoltCheckResDataTimber()
    {
      ForcesAllLoadCases = new Dictionary<int, float[]>();
      BoltShearForces = new List<double>();
    }

    [DataMember]
    public string BoltAssemblyName { get; set; }

    [DataMember]
    public IDictionary<int, float[]> ForcesAllLoadCases { get; set; }

    [DataMember]
    public IList<double> BoltShearForces { get; set; }

    [DataMember]
    public int NumberShearPlate { get; set; }

    [DataMember]
    public string BoltTensionForceLoadcase { get; set; }

    [DataMember]
    public int BoltTensionForceLoadcaseId { get; set; }

    [DataMember]
    public double BoltBearingResistance { get; set; }

    [DataMember]
    public double BoltShearForce { get; set; }

    [DataMember]
    public double BoltShearResistance { get; set; }

    [DataMember]
    public double BoltTensionForce { get; set; }

    [DataMember]
    public double BoltTensionResistance { get; set; }

    [DataMember]
    public string BoltShearForceString { get; set; }
  }
}
