namespace SyneLin.OpenModel
{
	public class ConnectionSetup : OpenElementId
	{
		public ConeBreakoutCheckType ApplyConeBreakoutCheck { get; set; }
		public bool BracedSystem { get; set; }
		public bool BearingCheck { get; set; }
		public double DistanceBetweenBolts { get; set; }
		public double DistanceBetweenBoltsEdge { get; set; }
		public int DivisionOfArcsOfRHS { get; set; }
		public int DivisionOfSurfaceOfCHS { get; set; }
		public double PretensionForceFpc { get; set; }
		public WeldEvaluation WeldEvaluationData { get; set; }
		public SteelSetup SteelSetup { get; set; }
		public double AlphaCC { get; set; }
		public double BearingAngle { get; set; }
		public double DecreasingFtrd { get; set; }
		public double DistanceDiameterBetweenBP { get; set; }
		public double EffectiveAreaStressCoeff { get; set; }
		public double ExtensionLengthRationCloseSections { get; set; }
		public double ExtensionLengthRationOpenSections { get; set; }
		public double FactorPreloadBolt { get; set; }
		public double FatigueSectionOffset { get; set; }
		public double FrictionCoefficient { get; set; }
		public double FrictionCoefficientPbolt { get; set; }
		public double GammaC { get; set; }
		public double GammaInst { get; set; }
		public double GammaM3 { get; set; }
		public double JointBetaFactor { get; set; }
		public double LimitDeformation { get; set; }
		public double LimitPlasticStrain { get; set; }
		public double MaxSize { get; set; }
		public double MemberLengthRatio { get; set; }
		public double MinSize { get; set; }
		public double OptimalCheckLevel { get; set; }
		public double WarnCheckLevel { get; set; }
		public double WarnPlasticStrain { get; set; }
		public bool AnalysisGNL { get; set; }
		public bool ApplyBearingCheck { get; set; }
		public bool ApplyBetapInfluence { get; set; }
		public bool BaseMetalCapacity { get; set; }
		public bool CheckDetailing { get; set; }
		public bool CrackedConcrete { get; set; }
		public bool LimitDeformationCheck { get; set; }
		public bool RigidBP { get; set; }
		public bool StopAtLimitStrain { get; set; }
		public int AnchorLengthForStiffness { get; set; }
		public int Mdiv { get; set; }
		public int NumElement { get; set; }
		public int NumElementRhs { get; set; }
		public int NumberIterations { get; set; }
	}
}
