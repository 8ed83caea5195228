namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The shrinkage strain of the section's concrete over one time interval (SIA 262) with the
	/// values it is worked out from.
	/// </summary>
	public class ResShrinkageSIA : IResShrinkage, IResCreepAndShrinkageOneTimeInterval
	{
		public bool Automatic { get; set; }

		public bool UseGammalt { get; set; }

		public double H0 { get; set; }

		public double Ac { get; set; }

		public double U { get; set; }

		public double T { get; set; }

		public double Ts { get; set; }

		public double Rh { get; set; }

		public double Kh { get; set; }

		public double Betaas { get; set; }

		public double Betadstts { get; set; }

		public double Betatts { get; set; }

		public double Epsca { get; set; }

		public double Epscainf { get; set; }

		public double Epscd { get; set; }

		public double Epscd0 { get; set; }

		public double EpscdInf { get; set; }

		public double ShrinkageCoefficient { get; set; }

		/// <summary>Gets or sets the final total shrinkage strain.</summary>
		public double Epscsinf { get; set; }
	}
}
