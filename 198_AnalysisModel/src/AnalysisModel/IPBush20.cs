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
	}
}
