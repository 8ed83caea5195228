namespace AnalysisModel
{
	/// <summary>
	/// The property of a bolt's nonlinear spring (its shaft in tension and shear, with the limits of the forces that it takes): the section and material that its stiffness comes from.
	/// </summary>
	public interface IPBush20
	{
		int Id { get; set; }

		double CrossSectionalArea { get; set; }

		double YoungModulus { get; set; }

		double ShearModulus { get; set; }

		double TheoreticalThickness { get; set; }

		double ShearAreaReductionFactor { get; set; }

		double LinearPoissonsRatio { get; set; }

		/// <summary>The limit force in tension.</summary>
		double FLT { get; set; }

		/// <summary>The limit force in shear.</summary>
		double FLS { get; set; }

		/// <summary>The spring's stiffnesses, limits and the solver's parameters of the bolt's or anchor's
		/// nonlinear law, as the connection builders set them.</summary>
		double Delta { get; set; }

		double DesignTension { get; set; }

		double Factor { get; set; }

		double Gap { get; set; }

		double Kd_5_6 { get; set; }

		double Kmin { get; set; }

		double Ko { get; set; }

		double Krot { get; set; }

		double Ks { get; set; }

		double Kshear { get; set; }

		double Kt { get; set; }

		double LimitDeformation { get; set; }

		double MaxTension { get; set; }

		double Precision { get; set; }

		double Reduction { get; set; }

		double AxialStiffness { get; set; }

		double ShearStiffness { get; set; }

		double TorsionalConstant { get; set; }

		double CrossSectionMomentOfInertia { get; set; }

		double CrossRotationalAreaRatio { get; set; }

		double AreaIntegrator { get; set; }

		double CouplingStiffness { get; set; }

		double MaxDisplacementRatio { get; set; }

		double BoltSpacingForMaxDisplacement { get; set; }

		double BoltTensionTransportationDistribution { get; set; }

		double BoltTensionPrescribedStress { get; set; }

		double ElasticityForZeroDisplacementOrRotation { get; set; }

		double ForceAtDisplacementOrRotationZero { get; set; }

		int Npbolt { get; set; }

		int npsl { get; set; }

		int MinMaxAreaIndex { get; set; }

		int ConnectionPropertyId { get; set; }

		bool bInteraction { get; set; }

		bool bPreload { get; set; }
	}
}
