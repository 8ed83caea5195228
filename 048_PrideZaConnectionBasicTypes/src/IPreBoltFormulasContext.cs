/*
 * Read-write values behind preloaded-bolt formulas: slip coefficients and factors, preload forces
 * and strengths, connector area, strength and diameter data, Phi, Omega and Gamma factors and a
 * bolt shear type. It has only properties, so values are set and read in whatever order the
 * calculation uses. Many members, such as ConnectorTensileArea, Fnt, IsFntTableValue and
 * BoltShearType, match IBoltFormulasContext by name and type.
 */
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IPreBoltFormulasContext
  {
    double SlipCoeff { get; set; }
    double Nti { get; set; }
    double CoeffKh { get; set; }
    double PhiBoltTensionShear { get; set; }
    double SlipFactorCs { get; set; }  //Standards without EN
    double SlipCoeffKs { get; set; }
    DetailingErrorsInfo DetailingErrorsInfo { get; set; }

    double ConnectorTensileArea { get; set; }
    double ConnectorGrossArea { get; set; }
    double ConnectorFu { get; set; }
    double ConnectorFy { get; set; }
    /// <summary>
    /// ConnectorBoreHole differs in name from BoreHoleDiameter in the bolt and anchor contexts, so
    /// a class implementing both interfaces needs both members.
    /// </summary>
    double ConnectorBoreHole { get; set; }
    double ConnectorDiameter { get; set; }
    double SlipGammaH_SNIP { get; set; }//cannot be defined perfectly
    double SlipGammaB_SNIP { get; set; } //cannot be defined perfectly
    double SlipGammaBtens_SNIP { get; set; }//cannot be defined perfectly
    double DesignPreloadStrength { get; set; }

    double Qbh { get; set; }
    double BoltPreloadedForce { get; set; }
    double PreloadingForceProofStress { get; set; }

    double BoltSlipRes_Phi { get; set; }
    double Fnt { get; set; }
    bool IsFntTableValue { get; set; }

    double Tb { get; set; }



    double ConstDu { get; set; }
    double FillersFactorHf { get; set; }
    double CoeffKsc { get; set; }
    BoltShearType BoltShearType { get; set; }
    double OmegaTensileShear { get; set; }
    double OmegaSlipRes { get; set; }

    double PreBoltHoleFactor { get; set; }
    bool IsPreloadedForceTableValue { get; set; }

    double GammaMf_IS { get; set; }
    double GammaM0_IS { get; set; }

    double Vnsf_IS { get; set; }
    double Tnf_IS { get; set; }
  }
}
