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
	}
}
