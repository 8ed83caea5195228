/*
 * Holds, as read-write properties, the values anchor checks produce and consume: Phi-, Psi- and
 * Gamma-prefixed factors, K coefficients, projected areas, eccentricities, edge distances and
 * spacings, concrete, material and connector data, unity-check results and failure flags,
 * blow-out, shear-breakout and stand-off values, bearing data and suffixed code-specific values.
 * The interface has only properties, so it fixes no order of writes; a step that computes a value
 * sets it, and later readers get whatever was last assigned. Every member is mutable, including
 * the three ID lists, the bolt-bearing force list and both DetailingErrorsInfo objects.
 */
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Many members match IBoltFormulasContext by name and type, such as ConnectorTensileArea,
  /// PhiBearing, BoltBearForces and the _EN bearing distances, so one class implementing both can
  /// back each pair with a single property.
  /// </summary>
  public interface IAnchorFormulasContext
  {
    double PhiMsTension { get; set; }
    double PhiMsShear { get; set; }
    double PhiMc { get; set; }
    double PhiBoltTensionShear { get; set; }
    double PhiS { get; set; }
    double PhiC { get; set; }
    double Phi { get; set; }

    double ResFactorSteelTension { get; set; }

    double ResFactorSteelShear { get; set; } //aisc

    double ResFactorCrtStrength { get; set; } //aisc

    double PsiSn { get; set; }

    double PsiRen { get; set; }

    double PsiEcn { get; set; }

    /// <summary>
    /// PsiEcNx and PsiEcNy are held apart from PsiEcn, as EccNx and EccNy are from EccN; the
    /// interface computes none of them from the others, so a caller must set each one it needs.
    /// </summary>
    double PsiEcNx { get; set; }

    double PsiEcNy { get; set; }

    double PsiEdn { get; set; }

    double PsiMN { get; set; }

    double CoeffK1ConeBreakOut { get; set; } //per ETA

    double CoeffK1PullOut { get; set; }//per ETA

    double CoeffK5 { get; set; }//ETA

    double CoeffK9 { get; set; }

    /// <summary>
    /// This flag and ConcreteConeCheckInShearFailed are stored apart from the unity-check doubles;
    /// assigning a unity check changes no flag here, so each has to be written on its own.
    /// </summary>
    bool ConcreteConeCheckInTensionFailed { get; set; }

    double UnityCheckTensionRes { get; set; }
    double UnityCheckShearRes { get; set; }
    double UnityCheckConeTensionRes { get; set; }
    double UnityCheckConcretePullOutRes { get; set; }
    double UnityCheckConcreteEdgefailureRes { get; set; }



    double CaMin { get; set; }
    double CaMax { get; set; }
    double EccN { get; set; }
    double EccNx { get; set; }
    double EccNy { get; set; }
    /// <summary>
    /// Acn0, Acn, Anc0 and Anc are four distinct members; assigning one leaves the others as they
    /// were unless an implementation links them.
    /// </summary>
    double Acn0 { get; set; }
    double Acn { get; set; }
    double Anc0 { get; set; }
    double Anc { get; set; }
    double Fyf { get; set; }
    double Fuf { get; set; }
    double Futa { get; set; }
    double Nrkc0 { get; set; }

    double Hemb { get; set; }
    /// <summary>
    /// IsHeffReduced and HeffReduction are set independently; nothing in this interface ties the
    /// reduction value to the flag.
    /// </summary>
    bool IsHeffReduced { get; set; }
    double HeffReduction { get; set; }
    double Fc { get; set; }
    double ConnectorFy { get; set; }
    double ConnectorFu { get; set; }
    double ConnectorTensileArea { get; set; }
    double ConnectorGrossArea { get; set; }
    double ConnectorCoreArea { get; set; }
    double AnchorTypeSize { get; set; }
    double ConnectorDiameter { get; set; }
    double ConnectorHeadDiameter { get; set; }
    double BoreHoleDiameter { get; set; }


    double FtAnc { get; set; }

    double FtBlowOut { get; set; }



    //blow - out
    double Ah { get; set; }

    double NblowOut { get; set; }

    double SblowOut { get; set; }

    double Acnb { get; set; }



    double PsiSnb { get; set; }

    double PsiGnb { get; set; }

    double PsiEcnb { get; set; }


    double PsiCn { get; set; }

    double PsiCp { get; set; }



    double PsiCv { get; set; }

    double Nrkcb0 { get; set; }

    double EccNb { get; set; }

    double Acnb0 { get; set; }

    double CoeffK4 { get; set; }

    double C1 { get; set; }

    double C2 { get; set; }

    double C1blowOut { get; set; }

    double C2blowOut { get; set; }

    /// <summary>
    /// The property has the same name as its type, which C# allows; IBasePlateShearFormulasContext
    /// declares the same member with the same type, so one class can satisfy both with one
    /// property.
    /// </summary>
    ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

    double UnityCheckConcreteShearBreakOutRes { get; set; }

    bool ConcreteConeCheckInShearFailed { get; set; }

    double Hc { get; set; }
    double PsiRev { get; set; }
    double CoeffAlpha { get; set; }
    double CoeffBeta { get; set; }
    double Lf { get; set; }
    double ShearBreakOutForce { get; set; }
    double ShearBreakOutForceFactor { get; set; }
    double CriticalSegmentShearConeBreakoutForce { get; set; }
    double Acv { get; set; }
    double Acv0 { get; set; }
    double Avc { get; set; }
    double Avc0 { get; set; }
    double EccV { get; set; }
    double SshearBreakout { get; set; }
    double CaReduction { get; set; }
    double PsiSv { get; set; }
    double PsiHv { get; set; }
    double PsiEcv { get; set; }
    double PsiAlphaV { get; set; }
    double Vrkc0 { get; set; }
    /// <summary>
    /// The only int scalar here; the type allows negative values, so any range rule for this index
    /// lies with the code that sets and reads it.
    /// </summary>
    int CriticalAvcSegmentIndex { get; set; }

    double AlphaV { get; set; }
    double CoeffK8 { get; set; }
    /// <summary>
    /// NrkcDefault, Nrkc0 and Nrkc are three distinct members; none is computed from another within
    /// this interface.
    /// </summary>
    double NrkcDefault { get; set; }


    double UnityCheckPryOutfailureResistanceRes { get; set; }
    double LeverArm { get; set; }

    /// <summary>
    /// These ID lists are settable, so a holder may replace a whole list or, unless it is
    /// read-only, edit its contents; the type does not exclude null, and IList does not prevent
    /// duplicate IDs.
    /// </summary>
    IList<int> ListOfAncAnchorIDs { get; set; }
    IList<int> ListOfAvcAnchorIDs { get; set; }
    IList<int> ListOfBlowOutAnchorIDs { get; set; }

    //stand off props MSA
    double AlphaM { get; set; }
    double Wel { get; set; }
    double Mrks0 { get; set; }
    double Mrks { get; set; }
    double LeverArmShear { get; set; }

    bool IsMortarJoint { get; set; }
    double GroutTh { get; set; }
    double LeverArmA3 { get; set; }
    double LeverArmE1 { get; set; }

    double dh { get; set; }
    double WasherThickness { get; set; }
    bool ShearPlaneThread { get; set; }
    bool AreBasePlatesAnchorsOfSameType { get; set; }
    double Abrg { get; set; }
    /// <summary>
    /// ConnectorDiameterReducedByThread and AnchorDiamRedByThread are separate members; writing one
    /// does not update the other.
    /// </summary>
    double ConnectorDiameterReducedByThread { get; set; }
    double Nbr { get; set; }
    double CoeffKc { get; set; }
    double lambdaA { get; set; }
    double Npr { get; set; }
    double SideFaceReduction { get; set; }
    double Nsbr { get; set; }
    double ShearBearingLength { get; set; }
    double SpacingShearBreakout { get; set; }
    double CaNorm { get; set; }
    double CaPerp { get; set; }
    double CaPerpMax { get; set; }

    double PsiEdv { get; set; }
    double Vbr { get; set; }
    double Ncp { get; set; }
    double CoeffKcp { get; set; }
    /// <summary>
    /// DetailingErrorsInfo and BearingDetailingErrorsSNIP share one type but are separate slots, so
    /// data held under one name is not overwritten through the other.
    /// </summary>
    DetailingErrorsInfo DetailingErrorsInfo { get; set; }
    double PhiShear { get; set; }
    double PhiBearing { get; set; }

    /// <summary>
    /// The only member whose type is written with its full namespace, SyneLin.WsLibCssService,
    /// which has no using directive in this file.
    /// </summary>
    SyneLin.WsLibCssService.AmericanSubcode AiscSubcode { get; set; }
    /// <summary>
    /// This list and the scalar BoltBearingForce below are separate; nothing here derives the
    /// scalar from the list, and an empty or null list is not excluded.
    /// </summary>
    IList<double> BoltBearForces { get; set; }
    double OffsetValueAnc0 { get; set; }
    double AnchorAreaRedByThread { get; set; }
    double AnchorDiamRedByThread { get; set; }
    /// <summary>
    /// S_AncMax and S_AncMin are set separately; the interface does not enforce that the minimum
    /// stays at or below the maximum.
    /// </summary>
    double S_AncMax { get; set; }
    double S_AncMin { get; set; }
    bool AreStandOffAnchors { get; set; } //stand off props MSA
    double Nb { get; set; }
    double Nsb { get; set; }
    double IntegralNormalForce { get; set; }
    double IntegralShearForce { get; set; }
    ThreadType ThreadType { get; set; }//ETA
    double ThreadReductionFactor { get; set; }//ETA
    double CoeffK2CountersunkAnchors { get; set; }//ETA

    double Nrks { get; set; }

    double GammaMc_EN { get; set; }

    double GammaMsTension_EN { get; set; }

    double GammaMsShear_EN { get; set; }

    double GammaC_EN { get; set; }

    double Nrkc { get; set; }

    double Nrkp { get; set; }

    double CoeffK2PullOut { get; set; }//per ETA

    double Nrkcb { get; set; }

    double CoeffK6 { get; set; }//ETA

    double CoeffK7 { get; set; }//ETA

    double Vrks0 { get; set; }

    double Vrks { get; set; }

    double Vrkc { get; set; }

    double Vrkcp { get; set; }

    double CoeffK2StandOff_EN { get; set; }
    double GammaM2_EN { get; set; }
    double StandOffNcr { get; set; }
    double StandOffLambda { get; set; }
    double StandOffKappa { get; set; }
    double StandOffPhi { get; set; }
    double StandOffAlpha { get; set; }
    double Wpl { get; set; }
    double BoltElongation { get; set; }
    bool ApplyConeBreakoutCheck { get; set; }
    double BearingCoeff_AlphaB0 { get; set; }
    double BearingCoeff_AlphaB1 { get; set; }
    double BearingCoeff_K1 { get; set; }
    double BearingEdgeDist_e1_EN { get; set; }
    double BearingEdgeDist_e2_EN { get; set; }
    double BearingInterDist_p1_EN { get; set; }
    double BearingInterDist_p2_EN { get; set; }
    double PunchingResistance { get; set; }
    double BearingAlphaB_EN { get; set; }
    double BearingCoeffK1_EN { get; set; }
    double Vnpb_IS { get; set; }
    double GammaMb_IS { get; set; }
    double BoltHoleBearResRedFactor { get; set; }
    double BoltMinEdgeDist { get; set; }
    double BoltMinInterDist { get; set; }
    double kb_IS { get; set; }
    double BoltBearingForce { get; set; }
    double CriticalPlateThickness { get; set; }
    double CriticalPlateBearingStrength { get; set; }
    double UnityCheckBearing { get; set; }
    double BearingResistance_Anchor { get; set; }
    double BearingResistance_ConParts { get; set; }
    double BearingForce_Anhor { get; set; }
    double CriticalPlateThickness_Anchor { get; set; }
    double Pbb_HK { get; set; }
    double BearingForce_ConParts { get; set; }
    double CriticalPlateThickness_ConParts { get; set; }
    double CriticalPlateTensileStrength { get; set; }
    double CriticalPlateYieldStrength { get; set; }
    double CriticalPlateBearingStrength_ConParts { get; set; }
    DetailingErrorsInfo BearingDetailingErrorsSNIP { get; set; }
    /// <summary>
    /// Every member from here to the end carries SNIP in its name; Rbp_SNIP, Rbt_SNIP, Rbs_SNIP,
    /// GammaB_BearingSNIP and GammaB_ShearSNIP also appear in IBoltFormulasContext with the same
    /// types.
    /// </summary>
    double Rbp_SNIP { get; set; }
    double GammaB_BearingSNIP { get; set; }

    double Rbt_SNIP { get; set; }
    double PhiNsSNIP { get; set; }
    double Nnp_SNIP { get; set; }
    double GammaNp_SNIP { get; set; }
    double GammaBt_SNIP { get; set; }
    double GammaNc_SNIP { get; set; }
    double GammaB_ShearSNIP { get; set; }
    double Rbs_SNIP { get; set; }
    double Mns0_SNIP { get; set; }
    double MnsSNIP { get; set; }
    double PhiB_SNIP { get; set; }
    double GammaVcpSNIP { get; set; }
    double Rba_SNIP { get; set; }
    double CoeffK0SNIP { get; set; }
    double cCrN_SNIP { get; set; }
    double sCrN_SNIP { get; set; }
    double CoeffK3EdgeFailure_SNIP { get; set; }
    double GammaVc_SNIP { get; set; }
    double CoeffPryOutK_SNIP { get; set; }



  }
}
