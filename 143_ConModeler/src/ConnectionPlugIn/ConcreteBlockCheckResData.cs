using System.Collections.Generic;
using System.Runtime.Serialization;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Result of the concrete block check under a base plate.
  /// </summary>
  [DataContract]
  public class ConcreteBlockCheckResData : BaseCheckResData, IConcreteBlockCheckResData, IConcreteBlockFormulasContext
  {

    [DataMember]
    public double AverageStress { get; set; }

    [DataMember]
    public double Nsd { get; set; }

    [DataMember]
    public double Aeff { get; set; }

    [DataMember]
    public double Aeff2 { get; set; }

    [DataMember]
    public double AeffNet { get; set; }

    [DataMember]
    public double UnityCheckStress { get; set; }

    [DataMember]
    public double Fck { get; set; }

    [DataMember]
    public double FckFactored { get; set; }

    [DataMember]
    public double Fc { get; set; }

    [DataMember]
    public double PhiC { get; set; }

    [DataMember]
    public double Psi_SNIP { get; set; }

    [DataMember]
    public double PhiB_SNIP { get; set; }

    [DataMember]
    public double GammaB_SNIP { get; set; }

    [DataMember]
    public bool ReinforcedConcretePad { get; set; }

    [DataMember]
    public string ConcreteGrade { get; set; }

    [DataMember]
    public double PhiCrt { get; set; }

    [DataMember]
    public double OmegaCrt { get; set; }

    [DataMember]
    public double FckExt1 { get; set; }

    [DataMember]
    public double FckExt2 { get; set; }

    [DataMember]
    public double FckExt { get; set; }

    [DataMember]
    public double CrtBearingStrength { get; set; }

    [DataMember]
    public double BetaC_CHN { get; set; }

    [DataMember]
    public double BetaL_CHN { get; set; }

    [DataMember]
    public double OmegaFactor { get; set; }

    /// <summary>
    /// Not a data member: CrtCompCheckIS names no variant, and a data contract can't write an
    /// unnamed value (a result with a concrete block failed to travel); nothing sets it, so a
    /// read-back result holds the same default.
    /// </summary>
    public CrtCompCheckIS CrtCompCheckIS { get; set; }

    [DataMember]
    public double GammaM0_IS { get; set; }

    [DataMember]
    public double BasePlateThickness { get; set; }

    [DataMember]
    public double BasePlateFy { get; set; }

    [DataMember]
    public double EffAreaOffset { get; set; }

    /// <summary>Design bearing strength of the joint, alpha_cc beta_j k_j f_ck / gamma_c.</summary>
    [DataMember]
    public double Fjd { get; set; }

    /// <summary>Concentration factor k_j.</summary>
    [DataMember]
    public double Kj { get; set; }

    /// <summary>Joint material coefficient beta_j.</summary>
    [DataMember]
    public double Betaj { get; set; }

    [DataMember]
    public double AlphaCC { get; set; }

    [DataMember]
    public double GammaC { get; set; }

    [DataMember]
    public double AddBearingWidth { get; set; }
  }
}
