namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The shrinkage strain of the section's concrete over one time interval with the values it is
	/// worked out from (EN 1992-1-1 3.1.4, B.2; SIA 262 adds its final value): the base of the EC2
	/// and SIA shrinkage results.
	/// </summary>
	public class ResShrinkage : ResCreepAndShrinkageOneTimeInterval, IResShrinkage
	{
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
	}
}
