/*
 * Serializable summary of one weld item: its name, its equivalent and perpendicular stress
 * resistances, and BetaW. Copy hands the transfer of all members from one instance to another to
 * the base class's CopyPropertiesFrom.
 */
using System.Runtime.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
  public class WeldCheckResDataInfo: BaseCheckResData
  {
    [DataMember]
    public string ItemName { get; set; }

    [DataMember]
    public double EquivalentStressResistance { get; set; }

    [DataMember]
    public double SigmaPerpendicularResistance { get; set; }

    [DataMember]
    public double BetaW { get; set; }

    /// <summary>
    /// Data copy from WeldCheckResDataInfo object (from) to WeldCheckResDataInfo object (to).
    /// </summary>
    public static void Copy(WeldCheckResDataInfo from, WeldCheckResDataInfo to)
    {
      to.CopyPropertiesFrom(from);
    }
  }  
}
