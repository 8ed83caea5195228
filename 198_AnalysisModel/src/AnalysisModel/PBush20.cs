namespace AnalysisModel
{
	/// <summary>
	/// The property of a bolt's nonlinear spring (its shaft in tension and shear, with the limits of the forces that it takes).
	/// </summary>
	public class PBush20 : IPBush20
	{
		public int Id { get; set; }

		public double CrossSectionalArea { get; set; }

		public double YoungModulus { get; set; }

		public double ShearModulus { get; set; }

		public double TheoreticalThickness { get; set; }

		public double ShearAreaReductionFactor { get; set; }

		public double LinearPoissonsRatio { get; set; }

		public double FLT { get; set; }

		public double FLS { get; set; }

		public double Delta { get; set; }

		public double DesignTension { get; set; }

		public double Factor { get; set; }

		public double Gap { get; set; }

		public double Kd_5_6 { get; set; }

		public double Kmin { get; set; }

		public double Ko { get; set; }

		public double Krot { get; set; }

		public double Ks { get; set; }

		public double Kshear { get; set; }

		public double Kt { get; set; }

		public double LimitDeformation { get; set; }

		public double MaxTension { get; set; }

		public double Precision { get; set; }

		public double Reduction { get; set; }

		public double AxialStiffness { get; set; }

		public double ShearStiffness { get; set; }

		public double TorsionalConstant { get; set; }

		public double CrossSectionMomentOfInertia { get; set; }

		public double CrossRotationalAreaRatio { get; set; }

		public double AreaIntegrator { get; set; }

		public double CouplingStiffness { get; set; }

		public double MaxDisplacementRatio { get; set; }

		public double BoltSpacingForMaxDisplacement { get; set; }

		public double BoltTensionTransportationDistribution { get; set; }

		public double BoltTensionPrescribedStress { get; set; }

		public double ElasticityForZeroDisplacementOrRotation { get; set; }

		public double ForceAtDisplacementOrRotationZero { get; set; }

		public int Npbolt { get; set; }

		public int npsl { get; set; }

		public int MinMaxAreaIndex { get; set; }

		public int ConnectionPropertyId { get; set; }

		public bool bInteraction { get; set; }

		public bool bPreload { get; set; }
	}
}
