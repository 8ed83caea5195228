using System.Collections.Generic;

namespace SyneLin.DRDesign
{
	/// <summary>
	/// The project's settings of the nonlinear analysis of a DR-Design model, as the calculator's
	/// analysis model setup takes them (<see cref="DRDAnalysisModelSetup.Set"/>): mesh, load increments
	/// and steps, bond and bar end coefficients, reinforcement ratio groups, topology optimization,
	/// tension stiffening, averaging of concrete strains, the solver method and its arc length and
	/// iteration limits. Bar and stirrup end coefficients not named keep the setup's defaults.
	/// </summary>
	public class DRAnalysisSetup
	{
		public double MaxMassiveElementSize { get; set; }

		public int MinNumMassiveElements { get; set; }

		public double MeshDensity { get; set; }

		public bool MeshAdvancedRestriction { get; set; }

		public int NumberOfLoadIncrementsPrestressing { get; set; }

		public int NumberOfLoadIncrements { get; set; }

		public int NumberOfLoadIncrementsVariable { get; set; }

		public bool LoadSteps { get; set; }

		public IList<double> LoadStepCoeffsPrestressing { get; set; } = new List<double>();

		public IList<double> LoadStepCoeffsPermanent { get; set; } = new List<double>();

		public IList<double> LoadStepCoeffsVariable { get; set; } = new List<double>();

		public bool UseBond { get; set; }

		public bool StopAtLimitStrain { get; set; }

		public bool UseEta_fc { get; set; }

		public IDictionary<LongReinfEndType, double> BarEndCoeffs { get; set; } = new Dictionary<LongReinfEndType, double>();

		public IDictionary<StirrupEndType, double> StirrupEndCoeffs { get; set; } = new Dictionary<StirrupEndType, double>();

		public double BondCoeffKg { get; set; }

		public double BondCoeffRf { get; set; }

		public double BondFbdCoeff { get; set; }

		public double BondStrainLimitCoeff { get; set; }

		public double AlphaBondStrainLimitCoeff { get; set; }

		public double BondTndCoeffKg { get; set; }

		public double BondTndCoeffRf { get; set; }

		public double BondTndCoeffTL { get; set; }

		public double BondTndCoeffTL2 { get; set; }

		public double BondTndFbdCoeff { get; set; }

		public double BondTndStrainLimitCoeff { get; set; }

		public double AlphaBondTndStrainLimitCoeff { get; set; }

		public double BarEndKSNCoeff { get; set; }

		public double BarEndStrainLimitCoeff { get; set; }

		public double ReinfRationCircleDiam { get; set; }

		public double ReinfRationMinOverlapping { get; set; }

		public bool UseReinfRatioGroup { get; set; }

		public double ReinfRatioDiameterForGroup { get; set; }

		public double ReinfRatioOverallWeightForOtherReinfInGroup { get; set; }

		public double ReinfRatioMaxDistance { get; set; }

		public double TopoMinVolumeFraction { get; set; }

		public int TopoLevelsOfVolumeFraction { get; set; }

		public double TopoMinElementVolumeFraction { get; set; }

		public double TopoMaxElementVolumeFraction { get; set; }

		public double TopoNlStartVolumeFraction { get; set; }

		public int TopoNlLevelsOfVolumeFraction { get; set; }

		public double TopoNlMinVolumeFraction { get; set; }

		public double TopoNlMinElementVolumeFraction { get; set; }

		public double TopoNlMaxElementVolumeFraction { get; set; }

		public int TopoNlNumberDirection { get; set; }

		public double TensionStiffeningLambda { get; set; }

		public double TensionStiffeningNs { get; set; }

		public double CrackSpacingLambda { get; set; }

		public bool CrackEpsCm { get; set; }

		public bool UseAveragingOnConcreteStrain { get; set; }

		public bool UseAveragingOnConcreteSoftening { get; set; }

		public double AbsoluteCircleDiameter { get; set; }

		public double AbsoluteEllipseRadiusA { get; set; }

		public double MinRelativeEllipseRatiusB { get; set; }

		public double MinRelativeCircleDiameter { get; set; }

		public double MaxRelativeCircleDiameter { get; set; }

		public Data.SolverCalculationMethod SolverCalculationMethod { get; set; }

		public double StartingArcLengthPrestressing { get; set; }

		public double MaxChangeArcLengthPrestressing { get; set; }

		public double StartingArcLengthPermanent { get; set; }

		public double MaxChangeArcLengthPermanent { get; set; }

		public double StartingArcLengthVariable { get; set; }

		public double MaxChangeArcLengthVariable { get; set; }

		public int MaximumNumberOfIteration { get; set; }

		public bool UseNonAutomaticTensStiff { get; set; }

		public int MaximumDivergedNewtonIteration { get; set; }

		public bool UseSofteningControlled { get; set; }
	}
}
