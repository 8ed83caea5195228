/*
 * Read-write store for bolt check values: connector geometry and strengths, critical-plate data
 * for bearing and tear-out, per-bolt force, angle and distance lists, Phi, Omega and Gamma
 * factors, unity-check results, table-value flags and suffixed code-specific coefficients. With
 * only properties, it imposes no call order; each step writes its values, and later steps or
 * formulas read whatever was last set. Many members match IAnchorFormulasContext and
 * IPreBoltFormulasContext by name and type, so a single class can implement several of these
 * interfaces with shared storage.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IBoltFormulasContext
  {
    double ConnectorTensileArea { get; set; }
    double ConnectorFy { get; set; }
    double ConnectorFu { get; set; }
    double PhiBoltTensionShear { get; set; }
    /// <summary>
    /// BoltBearForces, BoltBearingForce, BearingForce_Bolt and BearingForce_ConParts are four
    /// separate members; nothing in the interface fills one from another.
    /// </summary>
    IList<double> BoltBearForces { get; set; }
    double ConnectorCoreArea { get; set; }
    double ConnectorGrossArea { get; set; }

    double ShearReductionFactor { get; set; }
    double BoltBearingForce { get; set; }
    double BearingForce_Bolt { get; set; }
    double BearingForce_ConParts { get; set; }
    double ConnectorDiameter { get; set; }
    double BoreHoleDiameter { get; set; }
    /// <summary>
    /// ConnectorEffDiameter is held apart from ConnectorDiameter, so each must be set on its own.
    /// </summary>
    double ConnectorEffDiameter { get; set; }
    double ConnectorGripLength { get; set; }
    double FillerPlatesPackTh { get; set; }
    /// <summary>
    /// BoltMinEdgeDist and BoltMinInterDist are scalars separate from the EdgeDistances and
    /// InterDistances lists; the minimum is not derived from a list here, and empty or null lists
    /// are not excluded.
    /// </summary>
    double BoltMinEdgeDist { get; set; }
    double BoltMinInterDist { get; set; }
    double CriticalPlateThicknessTearOut { get; set; }
    double CriticalPlateYieldStrength { get; set; }
    double CriticalPlateYieldStrengthTearOut { get; set; }
    double CriticalPlateTensileStrengthTearOut { get; set; }
    double TearOutDistance { get; set; }
    double PhiBearing { get; set; }
    bool ShearPlaneThread { get; set; }
    /// <summary>
    /// DetailingErrorsInfo and BearingDetailingErrorsSNIP share one type but are separate slots.
    /// </summary>
    DetailingErrorsInfo DetailingErrorsInfo { get; set; }
    double Rbt_SNIP { get; set; }
    double Rbs_SNIP { get; set; }
    double Rbp_SNIP { get; set; }
    double GammaB_ShearSNIP { get; set; }
    double GammaB_BearingSNIP { get; set; }
    double CriticalPlateThickness { get; set; }
    DetailingErrorsInfo BearingDetailingErrorsSNIP { get; set; }
    double ConnectorShearArea { get; set; }
    double ShearPlateThreadCoeff { get; set; }
    /// <summary>
    /// The type does not tie this list's length to BoltBearForces or the distance lists.
    /// </summary>
    IList<double> BoltShearForceAngles { get; set; }
    double TearOutForce { get; set; }
    double ShearAreaTearOut { get; set; }
    double CriticalPlateTensileStrength { get; set; }
    double CriticalPlateBearingStrength { get; set; }
    double CriticalBoltBearingStrength { get; set; }
    double PhiU { get; set; }
    IList<double> EdgeDistances { get; set; }
    IList<double> InterDistances { get; set; }
    bool AreHolesSlotted { get; set; }

    BoltShearType BoltShearType { get; set; }


    double UnityCheckShearCalc { get; set; }
    double UnityCheckBearing { get; set; }
    double UnityCheckBearing_Bolt { get; set; }
    double UnityCheckBearing_ConParts { get; set; }
    double UnityCheckTearOut { get; set; }
    double TearOutCoeff { get; set; }
    double BearingCoeff { get; set; }
    double ResidualTensileResistance { get; set; }
    /// <summary>
    /// Each table-value flag is stored apart from its value, Fnt or Fnv; IsFntTableValue and Fnt
    /// also appear in IPreBoltFormulasContext.
    /// </summary>
    bool IsFntTableValue { get; set; }
    bool IsFnvTableValue { get; set; }
    double PhiTensileShearCombined { get; set; }
    double TensileStressInInteraction { get; set; }
    CheckOutcome InteractionCheckOutcome { get; set; }

    double Fnt { get; set; }
    double Fnv { get; set; }
    double Frv { get; set; }
    double OmegaTensileShear { get; set; }
    double OmegaTensileShearCombined { get; set; }
    double OmegaBearing { get; set; }

    double fbt_CHN { get; set; }
    double fbv_CHN { get; set; }
    double fbc_CHN { get; set; }
    double Tnb_IS { get; set; }
    double Vnsb_IS { get; set; }
    double GammaMb_IS { get; set; }
    double GammaM0_IS { get; set; }
    double BetaLg_IS { get; set; }
    double BetaPacking { get; set; }
    double kb_IS { get; set; }
    double Vnpb_IS { get; set; }


    double BoltHoleBearResRedFactor { get; set; }
    double CriticalPlateThickness_Bolt { get; set; }
    double CriticalPlateThickness_ConParts { get; set; }
    double CriticalPlateBearingStrength_ConParts { get; set; }

    /// <summary>
    /// These _EN bearing members have the same names and types as in IAnchorFormulasContext.
    /// </summary>
    double GammaM2_EN { get; set; }
    double BearingAlphaB_EN { get; set; }
    double BearingCoeffK1_EN { get; set; }
    double BearingEdgeDist_e1_EN { get; set; }
    double BearingEdgeDist_e2_EN { get; set; }
    double BearingInterDist_p1_EN { get; set; }
    double BearingInterDist_p2_EN { get; set; }
    bool ApplyBearingCheck { get; set; }
  }
}
