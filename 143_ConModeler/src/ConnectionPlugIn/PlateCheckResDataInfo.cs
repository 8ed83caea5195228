using System;
using System.Runtime.Serialization;
using GALVENO;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
  public class PlateCheckResDataInfo: BaseCheckResData
  {
    [DataMember]
    public double MaterialFy { get; set; }

    [DataMember]
    public double MaterialFy_Phi { get; set; }
    [DataMember]
    public double MaterialFy_Omega { get; set; }

    [DataMember]
    public double MaterialFyDesign { get; set; }

    [DataMember]
    public double MaterialFu { get; set; }

    [DataMember]
    public double LimitPlasticStrain { get; set; }

    [DataMember]
    public double Gammaov { get; set; }

    [DataMember]
    public double Gammash { get; set; }

    [DataMember]
    public double ResSafetyFactor { get; set; }

    [DataMember]
    public double MaterialFyFEM { get; set; }

    [DataMember]
    public string OriginName { get; set; }

    [DataMember]
    public bool IsDissipativeItem { get; set; }

    /// <summary>
    /// Data copy from PlateCheckResDataInfo object (from) to PlateCheckResDataInfo object (to).
    /// </summary>
    public static void Copy(PlateCheckResDataInfo from, PlateCheckResDataInfo to)
    {
      // The target takes its values from the source through CopyPropertiesFrom, so which members
      // are copied depends on that method, not on this class.
      to.CopyPropertiesFrom(from);
    }

    /// <summary>
    /// Returns a value indicating whether another PlateCheckResDataInfo instance is equal to this instance.
    /// </summary>
    /// <param name="compare">PlateCheckResDataInfo to compare with</param>
    /// <returns>True if the are equal, false if not</returns>
    public bool Equals(PlateCheckResDataInfo compare)
    {
      // The result stays false unless every nested test passes.
      bool equal = false;

      // Only MaterialFy, MaterialFyDesign, OriginName, MaterialFu and Gammash take part. The
      // strengths pass 1.0 as the second IsEqual argument, while Gammash passes 1e-10. The phi,
      // omega and strain values are not compared.
      if (MaterialFy.IsEqual(compare.MaterialFy, 1.0) && MaterialFyDesign.IsEqual(compare.MaterialFyDesign, 1.0))
      {
        if (string.Equals(OriginName, compare.OriginName))
        {
          if (MaterialFu.IsEqual(compare.MaterialFu, 1.0))
          {
            if (Gammash.IsEqual(compare.Gammash, 0.0000000001))
              equal = true;
          }
        }
      }

      return equal;
    }
  }
}
