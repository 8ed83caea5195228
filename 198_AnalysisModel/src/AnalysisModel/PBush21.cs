namespace AnalysisModel
{
	/// <summary>
	/// The property of an anchor's nonlinear spring between the base plate and the concrete.
	/// </summary>
	public class PBush21 : IPBush21
	{
		public int Id { get; set; }

		public double CrossSectionalArea { get; set; }

		public double YoungModulus { get; set; }

		public double ShearModulus { get; set; }

		public double TheoreticalThickness { get; set; }

		public double ShearAreaReductionFactor { get; set; }

		public double LinearPoissonsRatio { get; set; }
	}
}
