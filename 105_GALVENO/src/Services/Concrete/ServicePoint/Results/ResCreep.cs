namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The creep coefficient of the section's concrete over one time interval (EN 1992-1-1 B.1) with the values it is worked out from.
	/// </summary>
	public class ResCreep : ResCreepAndShrinkageOneTimeInterval, IResCreep
	{
		public bool UseGammalt { get; set; }

		public double H0 { get; set; }

		public double Ac { get; set; }

		public double U { get; set; }

		public double T { get; set; }

		public double T0 { get; set; }

		public double Ts { get; set; }

		public double Rh { get; set; }

		public double PhiRH { get; set; }

		public double Phi0 { get; set; }

		public double Betac { get; set; }

		public double Betat0 { get; set; }

		public double Betatt0 { get; set; }

		public double Betafc { get; set; }

		public double CreepCoefficient { get; set; }
	}
}
