using CI.DataModel;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The analysis and check settings of a connection, as ConnectionSetup holds them.
	/// </summary>
	public interface IConnectionSetup
	{
		IModelItem SteelSetup { get; set; }

		double LimitPlasticStrain { get; set; }

		double LimitDeformation { get; set; }

		bool LimitDeformationCheck { get; set; }

		bool AnalysisGNL { get; set; }

		double WarnPlasticStrain { get; set; }

		double WarnCheckLevel { get; set; }

		double OptimalCheckLevel { get; set; }

		bool StopAtLimitStrain { get; set; }

		bool AddBoreHoles { get; set; }

		int DivisionCylindricalTubes { get; set; }

		int DivisionRectangularTubes { get; set; }

		int AnchorLengthForStiffness { get; set; }

		double JointBetaFactor { get; set; }

		double FrictionCoefficient { get; set; }

		double EffectiveAreaStressCoeff { get; set; }

		int NumberIterations { get; set; }

		int Mdiv { get; set; }

		WeldEvaluation WeldEvaluationData { get; set; }

		PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadTypeSNIP { get; set; }

		WeldingTypeSNIP WeldingTypeSNIP { get; set; }

		FrictionJointServiceFactorSNIP FrictionJointServiceFactorSNIP { get; set; }

		double GammaInst { get; set; }

		double GammaC { get; set; }

		double MemberLengthRatio { get; set; }

		double ExtensionLengthRationOpenSections { get; set; }

		double ExtensionLengthRationCloseSections { get; set; }

		bool CheckDetailing { get; set; }

		bool StiffnessEvaluation { get; set; }

		bool StiffnessFrameBraced { get; set; }

		double DistanceDiameterBetween { get; set; }

		double DistanceDiameterEdge { get; set; }

		double DistanceDiameterBetweenBP { get; set; }

		ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

		bool ApplyBearingCheck { get; set; }

		bool ApplyInteractionBolt { get; set; }

		bool ApplyBetapInfluence { get; set; }

		double BearingAngle { get; set; }

		double DecreasingFtrd { get; set; }

		double WeldEccFactor { get; set; }

		bool ApplyBoltInteraction { get; set; }

		double WeldEpsFactor { get; set; }

		double WeldRefFactor { get; set; }

		double FactorPreloadBolt { get; set; }

		double GammaM3 { get; set; }

		double FrictionCoefficientPbolt { get; set; }

		bool BaseMetalCapacity { get; set; }

		double AlphaCC { get; set; }

		bool CrackedConcrete { get; set; }

		bool RigidBP { get; set; }

		double BoltToEdgeDistParToLoad { get; set; }

		double BoltToEdgeDistPerpToLoadBearing { get; set; }

		double BoltToEdgeDistPerpToLoadPreloaded { get; set; }

		double AnchorsLoadTypeSNIP { get; set; }

		double CoeffPryOutK { get; set; }

		double GammaBt { get; set; }

		double GammaNp { get; set; }

		double GammaNc { get; set; }

		double GammaVcp { get; set; }

		double GammaVc { get; set; }

		double FatigueSectionOffset { get; set; }

		double MinSize { get; set; }

		double MaxSize { get; set; }

		int NumElement { get; set; }

		double SizeRefinement { get; set; }

		double PlateThicknessBoltCoeff { get; set; }

		double PlateThicknessWeldCoeff { get; set; }

		bool BoltTensionLimitDecreased { get; set; }

		bool ShearGapElement { get; set; }

		double BoltStiffnessCoefficientAxial { get; set; }

		double BoltStiffnessCoefficientShear { get; set; }

		bool StiffCoeffAlternative { get; set; }

		double StiffCoeffC1 { get; set; }

		double StiffCoeffC2 { get; set; }

		double ShearGapSize { get; set; }

		bool BucklingAnalysis { get; set; }

		bool DeformationCapacity { get; set; }

		double Multiply { get; set; }

		int Nep { get; set; }

		bool ApplyGeneralDiagram { get; set; }

		double Kt { get; set; }

		double Flt { get; set; }

		double Ktn { get; set; }

		double Ks { get; set; }

		double Fls { get; set; }

		double Ksn { get; set; }

		int NumElementRhs { get; set; }
	}
}
