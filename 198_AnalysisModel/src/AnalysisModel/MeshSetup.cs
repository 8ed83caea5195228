namespace AnalysisModel
{
	/// <summary>
	/// The mesh setup of an analysis model; every value is as it was set.
	/// </summary>
	public class MeshSetup : IMeshSetup
	{
		public bool AddBoreHoles { get; set; }

		public int AnalysisCheck { get; set; }

		public bool AnalysisGNL { get; set; }

		public int AnchorLengthForStiffness { get; set; }

		public bool ApplyGeneralDiagram { get; set; }

		public bool ApplyPlasticWeldElements { get; set; }

		public double ApproxMeshedWeldLength { get; set; }

		public double ApproxNumberOfElements { get; set; }

		public bool BaseMetal { get; set; }

		public double BetaBolt { get; set; }

		public double BoltSlipRes_Phi { get; set; }

		public int CheckType { get; set; }

		public bool CreateBoltBeams { get; set; }

		public double CurveLengthForStretch { get; set; }

		public double DecreasingFtrd { get; set; }

		public int DesignCode { get; set; }

		public DesignMethod DesignMethod { get; set; }

		public int DesignSubcode { get; set; }

		public double DissZoneOmegaMat { get; set; }

		public bool DissZoneStressCheck { get; set; }

		public double ElementSize { get; set; }

		public double FactorPreloadBolt { get; set; }

		public double FilletWelds { get; set; }

		public double PhiWeld => this.FilletWelds;

		public double WeldConnFactor => this.FilletWelds;

		public double Fls { get; set; }

		public double Flt { get; set; }

		public double ForceTolerance { get; set; }

		public double FrictionCoefficientPbolt { get; set; }

		public double FrictionFactorHRSH { get; set; }

		public double Ks { get; set; }

		public double Ksn { get; set; }

		public double Kt { get; set; }

		public double Ktn { get; set; }

		public double LengthFactor { get; set; }

		public bool LimitDeformationCheck { get; set; }

		public double LimitStrain { get; set; }

		public double LimitStrainFactor { get; set; }

		public double MaterialFyFactor { get; set; }

		public double FactorFy => this.MaterialFyFactor;

		public double MaxLoadStep { get; set; }

		public double MaxSize { get; set; }

		public int MaximumIterationCount { get; set; }

		public int Mdiv { get; set; }

		public double MeshDensity { get; set; }

		public MeshType MeshType { get; set; }

		public bool Meshing { get; set; }

		public double MinSize { get; set; }

		public double MinimalElementSize { get; set; }

		public bool ModelBoltHoles { get; set; }

		public double Multiply { get; set; }

		public int Nep { get; set; }

		public int NumEdgeElement { get; set; }

		public int NumEdgeElementRhs { get; set; }

		public int NumberIterations { get; set; }

		public double NumberOfElements { get; set; }

		public int PboltLoadType { get; set; }

		public double PhiTension { get; set; }

		public double PlateThicknessBoltCoeff { get; set; }

		public double PlateThicknessWeldCoeff { get; set; }

		public double ReductionFactorShear { get; set; }

		public double ReductionFactorTension { get; set; }

		public double RelativeDisplacement { get; set; }

		public int RhsDivision { get; set; }

		public bool RigidBP { get; set; }

		public double SafeFactor { get; set; }

		public double BoltSafFactor => this.SafeFactor;

		public double ServiceFactor { get; set; }

		public double ServiceFactor_M0 { get; set; }

		public double ServiceFactor_Mb { get; set; }

		public double ServiceFactor_Mf { get; set; }

		public MeshSetupType SetupType { get; set; }

		public double ShearGapSize { get; set; }

		public double SizeRefinement { get; set; }

		public bool StopAtLimitStrain { get; set; }

		public bool UseContacts { get; set; }

		public double UxForMeshCreation { get; set; }

		public double WeldEccFactor { get; set; }

		public double WeldEpsFactor { get; set; }

		public double WeldRefFactor { get; set; }

		public int WeldingType { get; set; }

		public double nPlasticHinges { get; set; }
	}
}
