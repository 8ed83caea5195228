/*
 * Holds the result of checking one weld: geometry, stresses, resistances, unity checks, material
 * factors, per-component forces and a stress diagram. It also holds groups of extra values tied to
 * particular design codes and to formula display. Every member marked DataMember is part of the
 * data contract; WeldType is not. Both constructors set the same starting state, so the four
 * collection properties can be enumerated without null checks until a caller replaces them. Copy
 * hands all member transfer to the base class's CopyPropertiesFrom.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
  public class WeldCheckResData: BaseCheckResData, IWeldCheckResData, IWeldFormulasContext
  {
    /// <summary>
    /// Sets WeldEval to 0 and CheckStatus to true, and gives Items, StructItems, ForcesAllItems and
    /// WeldStressDiagram empty instances. Properties not set here, such as DetailingErrorsInfo and
    /// the string members, start out null.
    /// </summary>
    public WeldCheckResData()
    {
      WeldEval = 0;
      CheckStatus = true;
      Items = new List<int>();
      StructItems = new List<int>();
      ForcesAllItems = new Dictionary<int, IDictionary<int, float[]>>();
      WeldStressDiagram = new List<double[]>();
    }

    /// <summary>
    /// Repeats the parameterless constructor's setup and then stores det in Detailing. Any field
    /// added to one constructor has to be added to the other, or the two starting states will
    /// differ.
    /// </summary>
    public WeldCheckResData(bool det)
    {
      WeldEval = 0;
      CheckStatus = true;
      Items = new List<int>();
      StructItems = new List<int>();
      ForcesAllItems = new Dictionary<int, IDictionary<int, float[]>>();
      WeldStressDiagram = new List<double[]>();
      Detailing = det;
    }

    [DataMember]
    public string JoinedItemName { get; set; }

    [DataMember]
    public double DesignedThickness { get; set; }

    [DataMember]
    public double Thickness { get; set; }

    [DataMember]
    public double LegSize { get; set; }

    [DataMember]
    public double MaxEquivalentStress { get; set; }

    [DataMember]
    public double EquivalentStressResistance { get; set; }

    [DataMember]
    public double SigmaPerpendicular { get; set; }

    [DataMember]
    public double SigmaPerpendicularResistance { get; set; }

    [DataMember]
    public double UnityCheckStress { get; set; }

    [DataMember]
    public double UnityCheckWeld { get; set; }

    [DataMember]
    public double UnityCheckBaseMetal { get; set; }

    [DataMember]
    public string MaterialName { get; set; }

		/// <summary>
		/// Marked Obsolete and carries no DataMember, so it is left out of serialization. The
		/// serialized weld type is WeldType2, an enum code.
		/// </summary>
		[Obsolete]
    public string WeldType { get; set; }

    [DataMember]
    public WeldTypeCode WeldType2 { get; set; }

    [DataMember]
    public IList<int> Items { get; set; }

    [DataMember]
    public IList<int> StructItems { get; set; }

    [DataMember]
    public double Tauy { get; set; }

    [DataMember]
    public double Taux { get; set; }

    [DataMember]
    public double Tauxwf { get; set; }

    [DataMember]
    public double Sigmawf { get; set; }

    [DataMember]
    public double WeldArea { get; set; }

    [DataMember]
    public double Length { get; set; }

    [DataMember]
    public double LengthElem { get; set; }

    // key: Component ID; value: Item ID - Forces in N
    [DataMember]
    public IDictionary<int, IDictionary<int, float[]>> ForcesAllItems { get; set; }

    // diagram values of weld stress on welded connections (x,y,stress_calc), (x,y,stress_resist)
    [DataMember]
    public List<double[]> WeldStressDiagram { get; set; }

    [DataMember]
    public double GammaM2 { get; set; }

    [DataMember]
    public double MaterialFu { get; set; }

    [DataMember]
    public double BetaW { get; set; }

    [DataMember]
    public double Rnd { get; set; }

    [DataMember]
    public double Fn { get; set; }

    [DataMember]
    public double PlasticStrain { get; set; }

    /// <summary>
    /// Both constructors set this to 0 explicitly, which matches the int default.
    /// </summary>
    [DataMember]
    public int WeldEval { get; set; }

    [DataMember]
    public double PlasticCapacity { get; set; }

    [DataMember]
    public double PlasticCapacityArea { get; set; }

    [DataMember]
    public double PlasticCapacityAreaVal { get; set; }

    /// <summary>
    /// Stays false unless the bool constructor or a later assignment sets it.
    /// </summary>
    [DataMember]
    public bool Detailing { get; set; }

    [DataMember]
    public double theta { get; set; }

    [DataMember]
    public bool IsClosedWeld { get; set; }

		[DataMember]
    public WeldCheckMethodHK WeldCheckMethodHK { get; set; }

    [DataMember]
    public double PhiW { get; set; }

    [DataMember]
    public double OmegaW { get; set; }

    [DataMember]
    public double Fuw { get; set; }

    /// <summary>
    /// Neither constructor creates this object, so code reading it has to allow for null.
    /// </summary>
    [DataMember]
    public DetailingErrorsInfo DetailingErrorsInfo { get; set; }

    #region Additional inforamtion to display certain formulas of weld calculation

    // Additional detail 1
    [DataMember]
    public double WeldResistance { get; set; }

    [DataMember]
    public double WeldElemArea { get; set; }

    [DataMember]
    public double Xu { get; set; }

    [DataMember]
    public double ThetaWeld { get; set; }

    // Additional detail 2
    [DataMember]
    public double Mw { get; set; }

    [DataMember]
    public double FusionAreaElem { get; set; }

    [DataMember]
    public double FuBaseMetal { get; set; }

    [DataMember]
    public double BaseMetalResistance { get; set; }

    // Additional detail 3
    [DataMember]
    public double Theta1Weld { get; set; }

    [DataMember]
    public double Theta2Weld { get; set; }

    [DataMember]
    public double FnWeld { get; set; }

    [DataMember]
    public double LengthElemReduced { get; set; }

    [DataMember]
    public double LengthReduced { get; set; }

    #endregion

    #region SNiP

    [DataMember]
    public double BetaF_SNIP { get; set; }

    [DataMember]
    public double BetaZ_SNIP { get; set; }

    [DataMember]
    public double Rwf_SNIP { get; set; }

    [DataMember]
    public double Rwz_SNIP { get; set; }

    [DataMember]
    public double GammaC { get; set; }

    [DataMember]
    public double GammaWm_SNIP { get; set; }

    [DataMember]
    public double Fexx { get; set; }

    [DataMember]
    public double Fnbm { get; set; }

    [DataMember]
    public double Awe { get; set; }

    [DataMember]
    public double Abm { get; set; }

		[DataMember]
    public bool BaseMetalCapacity { get; set; }
    #endregion

    #region CHN

    [DataMember]
    public double BetaF_CHN { get; set; }

    [DataMember]
    public bool IsButtWeld { get; set; }

    #endregion

    #region I.S.

    [DataMember]
    public double GammaMw_IS { get; set; }

    #endregion

    #region ENN

    [DataMember]
    public double WeldLongitudinalForce { get; set; }

    [DataMember]
    public double WeldTransversalForce { get; set; }

    [DataMember]
    public double WeldLongitudinalResistance { get; set; }

    [DataMember]
    public double WeldTransversalResistance { get; set; }

    [DataMember]
    public double WeldTheta_HK { get; set; }

    [DataMember]
    public double WeldCoeffK_HK { get; set; }

    #endregion
    #region ENV
    [DataMember]
    public bool IsWeldDesignStrengthTableValue { get; set; }
    #endregion
    #region DIN

    [DataMember]
    public bool IsEcenWeldMaterialAndElectrode { get; set; }
    #endregion

    #region AISC 

    [DataMember]
    public double Ue { get; set; }
    [DataMember]
    public double Us { get; set; }

    #endregion

    /// <summary>
    /// Data copy from WeldCheckResData object (from) to WeldCheckResData object (to).
    /// </summary>
    public static void Copy(WeldCheckResData from, WeldCheckResData to)
    {
      // All copying is delegated to the base CopyPropertiesFrom. Nothing here treats the
      // collection properties or DetailingErrorsInfo separately.
      to.CopyPropertiesFrom(from);
    }

    /// <summary>
    /// Declared after Copy but serialized like the other members. Neither constructor sets it, so
    /// it starts false.
    /// </summary>
    [DataMember]
    public bool PlasticRedistribution { get; set; }
  }
}
