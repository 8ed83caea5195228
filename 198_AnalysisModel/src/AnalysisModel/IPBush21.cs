namespace AnalysisModel
{
	/// <summary>
	/// The property of an anchor's nonlinear spring between the base plate and the concrete: the section and material that its stiffness comes from.
	/// </summary>
	public interface IPBush21
	{
		int Id { get; set; }

		double CrossSectionalArea { get; set; }

		double YoungModulus { get; set; }

		double ShearModulus { get; set; }

		double TheoreticalThickness { get; set; }

		double ShearAreaReductionFactor { get; set; }

		double LinearPoissonsRatio { get; set; }
	}
}
