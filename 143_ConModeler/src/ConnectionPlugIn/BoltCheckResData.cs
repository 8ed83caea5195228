using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Result of a bolt, preloaded bolt or anchor check, with the values its formulas show in the reports.
  /// </summary>
  [DataContract]
  public class BoltCheckResData : BaseCheckResData, IBoltCheckResData, IPreloadedBoltCheckResData, IAnchorCheckResData, IBoltFormulasContext, IPreBoltFormulasContext, IAnchorFormulasContext
  {
    /// <summary>
    /// Data copy from BoltCheckResData object (from) to BoltCheckResData object (to).
    /// </summary>
    public static void Copy(BoltCheckResData from, BoltCheckResData to)
    {
      to.CopyPropertiesFrom(from);
    }

    [DataMember]
    public double BoltTensionResistance { get; set; }

    [DataMember]
    public double BoltPunchingResistance { get; set; }

    [DataMember]
    public double BoltShearResistance { get; set; }

    [DataMember]
    public double BoltBearingResistance { get; set; }

    [DataMember]
    public double TearOutResistance { get; set; }

    [DataMember]
    public double UnityCheckTension { get; set; }

    [DataMember]
    public double UnityCheckShear { get; set; }

    [DataMember]
    public double UnityCheckShearMax { get; set; }

    [DataMember]
    public double InteractionTensionShear { get; set; }

    [DataMember]
    public string BoltAssemblyName { get; set; }

    [DataMember]
    public bool Detailing { get; set; }

    [DataMember]
    public IDictionary<int, float[]> ForcesAllLoadCases { get; set; }

    [DataMember]
    public double BoltTensionForce { get; set; }

    [DataMember]
    public IList<double> BoltShearForces { get; set; }

    [DataMember]
    public double BoltShearForce { get; set; }

    [DataMember]
    public int NumberShearPlate { get; set; }

    [DataMember]
    public double BearingCriticalDist { get; set; }

    [DataMember]
    public double BearingForce { get; set; }

    [DataMember]
    public double BearingPlateThickness { get; set; }

    [DataMember]
    public double BearingPlateFu { get; set; }

    [DataMember]
    public double BearingResistance_Bolt { get; set; }

    [DataMember]
    public double BearingResistance_ConParts { get; set; }

    [DataMember]
    public double Pt_HK { get; set; }

    [DataMember]
    public double Ps_HK { get; set; }

    [DataMember]
    public double Pbb_HK { get; set; }

    [DataMember]
    public double Fpc { get; set; }

    [DataMember]
    public double SlipResistanceCoeff { get; set; }

    [DataMember]
    public CodeType CodeType { get; set; }

    [DataMember]
    public AnchorType AnchorType { get; set; }

    [DataMember]
    public ShearForceTransferMethods ShearForceTransfer { get; set; }

    [DataMember]
    public bool Asd { get; set; }

    [DataMember]
    public bool CanAnchorsBeChecked { get; set; }

    [DataMember]
    public double BoltMomentForce { get; set; }

    [DataMember]
    public double BearingResistance { get; set; }

    [DataMember]
    public double UnityCheckTensionMax { get; set; }

    [DataMember]
    public bool ConcreteConeCheckInTensionFailed { get; set; }

    [DataMember]
    public bool ConcreteConeCheckInShearFailed { get; set; }

    [DataMember]
    public bool AreBasePlatesAnchorsOfSameType { get; set; }

    [DataMember]
    public double ConnectorTensileArea { get; set; }

    [DataMember]
    public double ConnectorFy { get; set; }

    [DataMember]
    public double ConnectorFu { get; set; }

    [DataMember]
    public double PhiBoltTensionShear { get => BoltTensileShear_Phi; set => BoltTensileShear_Phi = value; }

    [DataMember]
    public IList<double> BoltBearForces { get; set; }

    [DataMember]
    public double ConnectorCoreArea { get; set; }

    [DataMember]
    public double ConnectorGrossArea { get; set; }

    [DataMember]
    public double ShearReductionFactor { get; set; }

    [DataMember]
    public double BoltBearingForce { get; set; }

    [DataMember]
    public double BearingForce_Bolt { get; set; }

    [DataMember]
    public double BearingForce_ConParts { get; set; }

    [DataMember]
    public double ConnectorDiameter { get; set; }

    [DataMember]
    public double BoreHoleDiameter { get; set; }

    [DataMember]
    public double ConnectorEffDiameter { get; set; }

    [DataMember]
    public double ConnectorGripLength { get; set; }

    [DataMember]
    public double FillerPlatesPackTh { get; set; }

    [DataMember]
    public double BoltMinEdgeDist { get; set; }

    [DataMember]
    public double BoltMinInterDist { get; set; }

    [DataMember]
    public double CriticalPlateThicknessTearOut { get; set; }

    [DataMember]
    public double CriticalPlateYieldStrength { get; set; }

    [DataMember]
    public double CriticalPlateYieldStrengthTearOut { get; set; }

    [DataMember]
    public double CriticalPlateTensileStrengthTearOut { get; set; }

    [DataMember]
    public double TearOutDistance { get; set; }

    [DataMember]
    public double PhiBearing { get => BoltBearing_Phi; set => BoltBearing_Phi = value; }

    [DataMember]
    public bool ShearPlaneThread { get; set; }

    [DataMember]
    public DetailingErrorsInfo DetailingErrorsInfo { get; set; }

    [DataMember]
    public double Rbt_SNIP { get; set; }

    [DataMember]
    public double Rbs_SNIP { get; set; }

    [DataMember]
    public double Rbp_SNIP { get; set; }

    [DataMember]
    public double GammaB_ShearSNIP { get; set; }

    [DataMember]
    public double GammaB_BearingSNIP { get; set; }

    [DataMember]
    public double CriticalPlateThickness { get; set; }

    [DataMember]
    public DetailingErrorsInfo BearingDetailingErrorsSNIP { get; set; }

    [DataMember]
    public double ConnectorShearArea { get; set; }

    [DataMember]
    public double ShearPlateThreadCoeff { get; set; }

    [DataMember]
    public IList<double> BoltShearForceAngles { get; set; }

    [DataMember]
    public double TearOutForce { get; set; }

    [DataMember]
    public double ShearAreaTearOut { get; set; }

    [DataMember]
    public double CriticalPlateTensileStrength { get; set; }

    [DataMember]
    public double CriticalPlateBearingStrength { get; set; }

    [DataMember]
    public double CriticalBoltBearingStrength { get; set; }

    [DataMember]
    public double PhiU { get; set; }

    [DataMember]
    public IList<double> EdgeDistances { get; set; }

    [DataMember]
    public IList<double> InterDistances { get; set; }

    [DataMember]
    public bool AreHolesSlotted { get; set; }

    [DataMember]
    public BoltShearType BoltShearType { get; set; }

    [DataMember]
    public double UnityCheckShearCalc { get; set; }

    [DataMember]
    public double UnityCheckBearing { get; set; }

    [DataMember]
    public double UnityCheckBearing_Bolt { get; set; }

    [DataMember]
    public double UnityCheckBearing_ConParts { get; set; }

    [DataMember]
    public double UnityCheckTearOut { get; set; }

    [DataMember]
    public double TearOutCoeff { get; set; }

    [DataMember]
    public double BearingCoeff { get; set; }

    [DataMember]
    public double ResidualTensileResistance { get => BotlTensionResistanceCombined; set => BotlTensionResistanceCombined = value; }

    [DataMember]
    public bool IsFntTableValue { get; set; }

    [DataMember]
    public bool IsFnvTableValue { get; set; }

    [DataMember]
    public double PhiTensileShearCombined { get => BoltTensileShearCombined_Phi; set => BoltTensileShearCombined_Phi = value; }

    [DataMember]
    public double TensileStressInInteraction { get => Fntt; set => Fntt = value; }

    [DataMember]
    public CheckOutcome InteractionCheckOutcome { get; set; }

    [DataMember]
    public double Fnt { get; set; }

    [DataMember]
    public double Fnv { get; set; }

    [DataMember]
    public double Frv { get; set; }

    [DataMember]
    public double OmegaTensileShear { get => BoltTensileShear_Omega; set => BoltTensileShear_Omega = value; }

    [DataMember]
    public double OmegaTensileShearCombined { get => BoltTensileShearCombined_Omega; set => BoltTensileShearCombined_Omega = value; }

    [DataMember]
    public double OmegaBearing { get => BoltBearing_Omega; set => BoltBearing_Omega = value; }

    [DataMember]
    public double fbt_CHN { get; set; }

    [DataMember]
    public double fbv_CHN { get; set; }

    [DataMember]
    public double fbc_CHN { get; set; }

    [DataMember]
    public double Tnb_IS { get; set; }

    [DataMember]
    public double Vnsb_IS { get; set; }

    [DataMember]
    public double GammaMb_IS { get; set; }

    [DataMember]
    public double GammaM0_IS { get; set; }

    [DataMember]
    public double BetaLg_IS { get; set; }

    [DataMember]
    public double BetaPacking { get; set; }

    [DataMember]
    public double kb_IS { get; set; }

    [DataMember]
    public double Vnpb_IS { get; set; }

    [DataMember]
    public double BoltHoleBearResRedFactor { get; set; }

    [DataMember]
    public double CriticalPlateThickness_Bolt { get; set; }

    [DataMember]
    public double CriticalPlateThickness_ConParts { get; set; }

    [DataMember]
    public double CriticalPlateBearingStrength_ConParts { get; set; }

    [DataMember]
    public double GammaM2_EN { get; set; }

    [DataMember]
    public double BearingAlphaB_EN { get; set; }

    [DataMember]
    public double BearingCoeffK1_EN { get; set; }

    [DataMember]
    public double BearingEdgeDist_e1_EN { get; set; }

    [DataMember]
    public double BearingEdgeDist_e2_EN { get; set; }

    [DataMember]
    public double BearingInterDist_p1_EN { get; set; }

    [DataMember]
    public double BearingInterDist_p2_EN { get; set; }

    [DataMember]
    public bool ApplyBearingCheck { get; set; }

    [DataMember]
    public double SlipCoeff { get; set; }

    [DataMember]
    public double Nti { get; set; }

    [DataMember]
    public double CoeffKh { get; set; }

    [DataMember]
    public double SlipFactorCs { get; set; }

    [DataMember]
    public double SlipCoeffKs { get; set; }

    [DataMember]
    public double ConnectorBoreHole { get; set; }

    [DataMember]
    public double SlipGammaH_SNIP { get; set; }

    [DataMember]
    public double SlipGammaB_SNIP { get; set; }

    [DataMember]
    public double SlipGammaBtens_SNIP { get; set; }

    [DataMember]
    public double DesignPreloadStrength { get; set; }

    [DataMember]
    public double Qbh { get; set; }

    [DataMember]
    public double BoltPreloadedForce { get; set; }

    [DataMember]
    public double PreloadingForceProofStress { get; set; }

    [DataMember]
    public double BoltSlipRes_Phi { get; set; }

    [DataMember]
    public double Tb { get; set; }

    [DataMember]
    public double ConstDu { get; set; }

    [DataMember]
    public double FillersFactorHf { get; set; }

    [DataMember]
    public double CoeffKsc { get; set; }

    [DataMember]
    public double OmegaSlipRes { get => BoltSlipRes_Omega; set => BoltSlipRes_Omega = value; }

    [DataMember]
    public double PreBoltHoleFactor { get; set; }

    [DataMember]
    public bool IsPreloadedForceTableValue { get; set; }

    [DataMember]
    public double GammaMf_IS { get; set; }

    [DataMember]
    public double Vnsf_IS { get; set; }

    [DataMember]
    public double Tnf_IS { get; set; }

    [DataMember]
    public double PhiMsTension { get; set; }

    [DataMember]
    public double PhiMsShear { get; set; }

    [DataMember]
    public double PhiMc { get; set; }

    [DataMember]
    public double PhiS { get; set; }

    [DataMember]
    public double PhiC { get; set; }

    [DataMember]
    public double Phi { get; set; }

    [DataMember]
    public double ResFactorSteelTension { get; set; }

    [DataMember]
    public double ResFactorSteelShear { get; set; }

    [DataMember]
    public double ResFactorCrtStrength { get; set; }

    [DataMember]
    public double PsiSn { get; set; }

    [DataMember]
    public double PsiRen { get; set; }

    [DataMember]
    public double PsiEcn { get; set; }

    [DataMember]
    public double PsiEcNx { get; set; }

    [DataMember]
    public double PsiEcNy { get; set; }

    [DataMember]
    public double PsiEdn { get; set; }

    [DataMember]
    public double PsiMN { get; set; }

    [DataMember]
    public double CoeffK1ConeBreakOut { get; set; }

    [DataMember]
    public double CoeffK1PullOut { get; set; }

    [DataMember]
    public double CoeffK5 { get; set; }

    [DataMember]
    public double CoeffK9 { get; set; }

    [DataMember]
    public double UnityCheckTensionRes { get; set; }

    [DataMember]
    public double UnityCheckShearRes { get; set; }

    [DataMember]
    public double UnityCheckConeTensionRes { get; set; }

    [DataMember]
    public double UnityCheckConcretePullOutRes { get; set; }

    [DataMember]
    public double UnityCheckConcreteEdgefailureRes { get; set; }

    [DataMember]
    public double CaMin { get; set; }

    [DataMember]
    public double CaMax { get; set; }

    [DataMember]
    public double EccN { get; set; }

    [DataMember]
    public double EccNx { get; set; }

    [DataMember]
    public double EccNy { get; set; }

    [DataMember]
    public double Acn0 { get; set; }

    [DataMember]
    public double Acn { get; set; }

    [DataMember]
    public double Anc0 { get; set; }

    [DataMember]
    public double Anc { get; set; }

    [DataMember]
    public double Fyf { get; set; }

    [DataMember]
    public double Fuf { get; set; }

    [DataMember]
    public double Futa { get; set; }

    [DataMember]
    public double Nrkc0 { get; set; }

    [DataMember]
    public double Hemb { get; set; }

    [DataMember]
    public bool IsHeffReduced { get; set; }

    [DataMember]
    public double HeffReduction { get; set; }

    [DataMember]
    public double Fc { get; set; }

    [DataMember]
    public double AnchorTypeSize { get; set; }

    [DataMember]
    public double ConnectorHeadDiameter { get; set; }

    [DataMember]
    public double FtAnc { get; set; }

    [DataMember]
    public double FtBlowOut { get; set; }

    [DataMember]
    public double Ah { get; set; }

    [DataMember]
    public double NblowOut { get; set; }

    [DataMember]
    public double SblowOut { get; set; }

    [DataMember]
    public double Acnb { get; set; }

    [DataMember]
    public double PsiSnb { get; set; }

    [DataMember]
    public double PsiGnb { get; set; }

    [DataMember]
    public double PsiEcnb { get; set; }

    [DataMember]
    public double PsiCn { get; set; }

    [DataMember]
    public double PsiCp { get; set; }

    [DataMember]
    public double PsiCv { get; set; }

    [DataMember]
    public double Nrkcb0 { get; set; }

    [DataMember]
    public double EccNb { get; set; }

    [DataMember]
    public double Acnb0 { get; set; }

    [DataMember]
    public double CoeffK4 { get; set; }

    [DataMember]
    public double C1 { get; set; }

    [DataMember]
    public double C2 { get; set; }

    [DataMember]
    public double C1blowOut { get; set; }

    [DataMember]
    public double C2blowOut { get; set; }

    [DataMember]
    public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

    [DataMember]
    public double UnityCheckConcreteShearBreakOutRes { get; set; }

    [DataMember]
    public double Hc { get; set; }

    [DataMember]
    public double PsiRev { get; set; }

    [DataMember]
    public double CoeffAlpha { get; set; }

    [DataMember]
    public double CoeffBeta { get; set; }

    [DataMember]
    public double Lf { get; set; }

    [DataMember]
    public double ShearBreakOutForce { get; set; }

    [DataMember]
    public double ShearBreakOutForceFactor { get; set; }

    [DataMember]
    public double CriticalSegmentShearConeBreakoutForce { get; set; }

    [DataMember]
    public double Acv { get; set; }

    [DataMember]
    public double Acv0 { get; set; }

    [DataMember]
    public double Avc { get; set; }

    [DataMember]
    public double Avc0 { get; set; }

    [DataMember]
    public double EccV { get; set; }

    [DataMember]
    public double SshearBreakout { get; set; }

    [DataMember]
    public double CaReduction { get; set; }

    [DataMember]
    public double PsiSv { get; set; }

    [DataMember]
    public double PsiHv { get; set; }

    [DataMember]
    public double PsiEcv { get; set; }

    [DataMember]
    public double PsiAlphaV { get; set; }

    [DataMember]
    public double Vrkc0 { get; set; }

    [DataMember]
    public int CriticalAvcSegmentIndex { get; set; }

    [DataMember]
    public double AlphaV { get; set; }

    [DataMember]
    public double CoeffK8 { get; set; }

    [DataMember]
    public double NrkcDefault { get; set; }

    [DataMember]
    public double UnityCheckPryOutfailureResistanceRes { get; set; }

    [DataMember]
    public double LeverArm { get; set; }

    [DataMember]
    public IList<int> ListOfAncAnchorIDs { get; set; }

    [DataMember]
    public IList<int> ListOfAvcAnchorIDs { get; set; }

    [DataMember]
    public IList<int> ListOfBlowOutAnchorIDs { get; set; }

    [DataMember]
    public double AlphaM { get; set; }

    [DataMember]
    public double Wel { get; set; }

    [DataMember]
    public double Mrks0 { get; set; }

    [DataMember]
    public double Mrks { get; set; }

    [DataMember]
    public double LeverArmShear { get; set; }

    [DataMember]
    public bool IsMortarJoint { get; set; }

    [DataMember]
    public double GroutTh { get; set; }

    [DataMember]
    public double LeverArmA3 { get; set; }

    [DataMember]
    public double LeverArmE1 { get; set; }

    [DataMember]
    public double dh { get; set; }

    [DataMember]
    public double WasherThickness { get; set; }

    [DataMember]
    public double Abrg { get; set; }

    [DataMember]
    public double ConnectorDiameterReducedByThread { get; set; }

    [DataMember]
    public double Nbr { get; set; }

    [DataMember]
    public double CoeffKc { get; set; }

    [DataMember]
    public double lambdaA { get; set; }

    [DataMember]
    public double Npr { get; set; }

    [DataMember]
    public double SideFaceReduction { get; set; }

    [DataMember]
    public double Nsbr { get; set; }

    [DataMember]
    public double ShearBearingLength { get; set; }

    [DataMember]
    public double SpacingShearBreakout { get; set; }

    [DataMember]
    public double CaNorm { get; set; }

    [DataMember]
    public double CaPerp { get; set; }

    [DataMember]
    public double CaPerpMax { get; set; }

    [DataMember]
    public double PsiEdv { get; set; }

    [DataMember]
    public double Vbr { get; set; }

    [DataMember]
    public double Ncp { get; set; }

    [DataMember]
    public double CoeffKcp { get; set; }

    [DataMember]
    public double PhiShear { get; set; }

    [DataMember]
    public SyneLin.WsLibCssService.AmericanSubcode AiscSubcode { get; set; }

    [DataMember]
    public double OffsetValueAnc0 { get; set; }

    [DataMember]
    public double AnchorAreaRedByThread { get; set; }

    [DataMember]
    public double AnchorDiamRedByThread { get; set; }

    [DataMember]
    public double S_AncMax { get; set; }

    [DataMember]
    public double S_AncMin { get; set; }

    [DataMember]
    public bool AreStandOffAnchors { get; set; }

    [DataMember]
    public double Nb { get; set; }

    [DataMember]
    public double Nsb { get; set; }

    [DataMember]
    public double IntegralNormalForce { get; set; }

    [DataMember]
    public double IntegralShearForce { get; set; }

    /// <summary>
    /// Not a data member: ThreadType names no kind, and a data contract can't write an unnamed
    /// value (a result with a bolt or anchor failed to travel); nothing sets it, so a read-back
    /// result holds the same default.
    /// </summary>
    public ThreadType ThreadType { get; set; }

    [DataMember]
    public double ThreadReductionFactor { get; set; }

    [DataMember]
    public double CoeffK2CountersunkAnchors { get; set; }

    [DataMember]
    public double Nrks { get; set; }

    [DataMember]
    public double GammaMc_EN { get; set; }

    [DataMember]
    public double GammaMsTension_EN { get; set; }

    [DataMember]
    public double GammaMsShear_EN { get; set; }

    [DataMember]
    public double GammaC_EN { get; set; }

    [DataMember]
    public double Nrkc { get; set; }

    [DataMember]
    public double Nrkp { get; set; }

    [DataMember]
    public double CoeffK2PullOut { get; set; }

    [DataMember]
    public double Nrkcb { get; set; }

    [DataMember]
    public double CoeffK6 { get; set; }

    [DataMember]
    public double CoeffK7 { get; set; }

    [DataMember]
    public double Vrks0 { get; set; }

    [DataMember]
    public double Vrks { get; set; }

    [DataMember]
    public double Vrkc { get; set; }

    [DataMember]
    public double Vrkcp { get; set; }

    [DataMember]
    public double CoeffK2StandOff_EN { get; set; }

    [DataMember]
    public double StandOffNcr { get; set; }

    [DataMember]
    public double StandOffLambda { get; set; }

    [DataMember]
    public double StandOffKappa { get; set; }

    [DataMember]
    public double StandOffPhi { get; set; }

    [DataMember]
    public double StandOffAlpha { get; set; }

    [DataMember]
    public double Wpl { get; set; }

    [DataMember]
    public double BoltElongation { get; set; }

    [DataMember]
    public bool ApplyConeBreakoutCheck { get; set; }

    [DataMember]
    public double BearingCoeff_AlphaB0 { get; set; }

    [DataMember]
    public double BearingCoeff_AlphaB1 { get; set; }

    [DataMember]
    public double BearingCoeff_K1 { get; set; }

    [DataMember]
    public double PunchingResistance { get; set; }

    [DataMember]
    public double BearingResistance_Anchor { get; set; }

    [DataMember]
    public double BearingForce_Anhor { get; set; }

    [DataMember]
    public double CriticalPlateThickness_Anchor { get; set; }

    [DataMember]
    public double PhiNsSNIP { get; set; }

    [DataMember]
    public double Nnp_SNIP { get; set; }

    [DataMember]
    public double GammaNp_SNIP { get; set; }

    [DataMember]
    public double GammaBt_SNIP { get; set; }

    [DataMember]
    public double GammaNc_SNIP { get; set; }

    [DataMember]
    public double Mns0_SNIP { get; set; }

    [DataMember]
    public double MnsSNIP { get; set; }

    [DataMember]
    public double PhiB_SNIP { get; set; }

    [DataMember]
    public double GammaVcpSNIP { get; set; }

    [DataMember]
    public double Rba_SNIP { get; set; }

    [DataMember]
    public double CoeffK0SNIP { get; set; }

    [DataMember]
    public double cCrN_SNIP { get; set; }

    [DataMember]
    public double sCrN_SNIP { get; set; }

    [DataMember]
    public double CoeffK3EdgeFailure_SNIP { get; set; }

    [DataMember]
    public double GammaVc_SNIP { get; set; }

    [DataMember]
    public double CoeffPryOutK_SNIP { get; set; }

    [DataMember]
    public double A_ftrd { get; set; }

    [DataMember]
    public double A_fvrd { get; set; }

    [DataMember]
    public double Ab { get; set; }

    [DataMember]
    public double Ac0 { get; set; }

    [DataMember]
    public double Alength { get; set; }

    [DataMember]
    public double Alfa_v { get; set; }

    [DataMember]
    public double Alpha_b { get; set; }

    [DataMember]
    public bool Anchor { get; set; }

    [DataMember]
    public bool AnchorShear { get; set; }

    [DataMember]
    public double AnchorStiffness { get; set; }

    [DataMember]
    public double Av { get; set; }

    [DataMember]
    public double BearingAreaPullOut { get; set; }

    [DataMember]
    public double BearingCoeffKt_EN { get; set; }

    [DataMember]
    public bool BendingResistanceLimitReached { get; set; }

    [DataMember]
    public double Betap { get; set; }

    [DataMember]
    public double BoltBearing_Omega { get; set; }

    [DataMember]
    public double BoltBearing_Phi { get; set; }

    [DataMember]
    public string BoltInteractionLoadcase { get; set; }

    [DataMember]
    public int BoltInteractionLoadcaseId { get; set; }

    [DataMember]
    public string BoltShearForceLoadcase { get; set; }

    [DataMember]
    public int BoltShearForceLoadcaseId { get; set; }

    [DataMember]
    public double BoltShearResistanceAnchor { get; set; }

    [DataMember]
    public double BoltSlipRes_Omega { get; set; }

    [DataMember]
    public double BoltTensileShearCombined_Omega { get; set; }

    [DataMember]
    public double BoltTensileShearCombined_Phi { get; set; }

    [DataMember]
    public double BoltTensileShear_Omega { get; set; }

    [DataMember]
    public double BoltTensileShear_Phi { get; set; }

    [DataMember]
    public string BoltTensionForceLoadcase { get; set; }

    [DataMember]
    public int BoltTensionForceLoadcaseId { get; set; }

    [DataMember]
    public double BotlTensionResistanceCombined { get; set; }

    [DataMember]
    public double Ce { get; set; }

    [DataMember]
    public double CompressionResistance { get; set; }

    [DataMember]
    public double ConcreteEdgeFailureResistance { get; set; }

    [DataMember]
    public bool ConcreteEdgefailure { get; set; }

    [DataMember]
    public bool ConcretePryOutfailure { get; set; }

    [DataMember]
    public double ConcretePryOutfailureResistance { get; set; }

    [DataMember]
    public double ConcretePullOutResistance { get; set; }

    [DataMember]
    public double ConeBreakoutResistance { get; set; }

    [DataMember]
    public bool CrackedConcrete { get; set; }

    [DataMember]
    public double CriticalShearPreloaded { get; set; }

    [DataMember]
    public double CriticalTensionPreloaded { get; set; }

    [DataMember]
    public bool CrossThread { get; set; }

    [DataMember]
    public double D_fbrd { get; set; }

    [DataMember]
    public double DecreaseFtrd { get; set; }

    [DataMember]
    public string DetailingMsg { get; set; }

    [DataMember]
    public double Dm_Bprd { get; set; }

    [DataMember]
    public double Dnom { get; set; }

    [DataMember]
    public double ElasticSectionModulus { get; set; }

    [DataMember]
    public System.Windows.Media.Media3D.Vector3D ElementAxisY { get; set; }

    [DataMember]
    public System.Windows.Media.Media3D.Vector3D ElementAxisZ { get; set; }

    [DataMember]
    public double Fcr { get; set; }

    [DataMember]
    public bool FcrStandOffFstEq { get; set; }

    [DataMember]
    public double Fe { get; set; }

    [DataMember]
    public double Fntt { get; set; }

    [DataMember]
    public double Fu_Bprd { get; set; }

    [DataMember]
    public double Fu_bearing { get; set; }

    [DataMember]
    public double Fub { get; set; }

    [DataMember]
    public double GammaC { get; set; }

    [DataMember]
    public double GammaInstN { get; set; }

    [DataMember]
    public double GammaM2 { get; set; }

    [DataMember]
    public double GammaM3 { get; set; }

    [DataMember]
    public string Grade { get; set; }

    [DataMember]
    public bool Grouting { get; set; }

    [DataMember]
    public double Heff { get; set; }

    [DataMember]
    public double InteractionTensionShearAnchor { get; set; }

    [DataMember]
    public double InteractionTensionShearConcrete { get; set; }

    [DataMember]
    public double InteractionTensionShearSteel { get; set; }

    [DataMember]
    public double Interaction_Alfa { get; set; }

    [DataMember]
    public double Interaction_BetaN { get; set; }

    [DataMember]
    public double Interaction_BetaV { get; set; }

    [DataMember]
    public double Is { get; set; }

    [DataMember]
    public double K1 { get; set; }

    [DataMember]
    public double K2 { get; set; }

    [DataMember]
    public double Kt { get; set; }

    [DataMember]
    public double LcStandOff { get; set; }

    [DataMember]
    public string LoadCombination { get; set; }

    [DataMember]
    public string LoadType { get; set; }

    [DataMember]
    public double Mass_fbrd { get; set; }

    [DataMember]
    public double MomentResistance { get; set; }

    [DataMember]
    public double N0rkc { get; set; }

    [DataMember]
    public int NbrOfBolts { get; set; }

    [DataMember]
    public double Nrkc_cp { get; set; }

    [DataMember]
    public double Ny { get; set; }

    [DataMember]
    public double Omega { get; set; }

    [DataMember]
    public double PhiLRFD { get; set; }

    [DataMember]
    public double PlasticSectionModulus { get; set; }

    [DataMember]
    public int PlateId { get; set; }

    [DataMember]
    public double Psis { get; set; }

    [DataMember]
    public double PullOutResistance { get; set; }

    [DataMember]
    public double ReductionFactorShear { get; set; }

    [DataMember]
    public double ReductionFactorTension { get; set; }

    [DataMember]
    public bool SlottedHole { get; set; }

    [DataMember]
    public bool StiffnessAnchorOK { get; set; }

    [DataMember]
    public double Th_fbrd { get; set; }

    [DataMember]
    public double Tp_Bprd { get; set; }

    [DataMember]
    public double UnityCheckBending { get; set; }

    [DataMember]
    public double UnityCheckCompression { get; set; }

    [DataMember]
    public double UnityCheckTensionBreakout { get; set; }

    [DataMember]
    public double Vrk_gammaMc { get; set; }

    [DataMember]
    public double Vrks_Mrks { get; set; }

    [DataMember]
    public double Vrks_alfaM { get; set; }

    [DataMember]
    public double Vrks_as { get; set; }

    [DataMember]
    public double Vrks_fuk { get; set; }

    [DataMember]
    public double Vrks_gammaMs { get; set; }

    [DataMember]
    public double Vrks_k { get; set; }

    [DataMember]
    public double Vrks_l { get; set; }

    [DataMember]
    public double a0cv { get; set; }

    [DataMember]
    public double acv { get; set; }

    [DataMember]
    public double le { get; set; }

    [DataMember]
    public double psiav { get; set; }

    [DataMember]
    public double psievc { get; set; }

    [DataMember]
    public double psihv { get; set; }

    [DataMember]
    public double psisv { get; set; }

    [DataMember]
    public double r { get; set; }

    [DataMember]
    public double v0rkc { get; set; }

    [DataMember]
    public double vrkc { get; set; }

    [DataMember]
    public double vrkcp { get; set; }

    [DataMember]
    public BasePlateContactType BasePlateContactType { get; set; }

    [DataMember]
    public double StandOffGap { get; set; }

    [DataMember]
    public double BoltShearResistanceTension { get; set; }

    [DataMember]
    public string BoltShearForceString { get; set; }

    [DataMember]
    public double InteractionTensionShearSteelAUS { get; set; }

    [DataMember]
    public double InteractionTensionShearConcreteAUS { get; set; }

    [DataMember]
    public double InteractionTensionShearSteelConcrete { get; set; }

    [DataMember]
    public double InteractionAxialLoadBending { get; set; }

    [DataMember]
    public double BoltShearResistanceAnchorLeverArm { get; set; }

    [DataMember]
    public double ConcreteShearBreakOutResistance { get; set; }

    [DataMember]
    public double LinearInteraction { get; set; }

    [DataMember]
    public double LinearInteractionConcrete { get; set; }
  }
}
