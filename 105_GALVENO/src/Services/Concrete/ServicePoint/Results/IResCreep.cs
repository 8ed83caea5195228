namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The creep coefficient of the concrete at one time: given by the user or worked out from the section's notional size, the humidity and the ages (the protocol's creep tables read these by name).
	/// </summary>
	public interface IResCreep
	{
		bool Automatic { get; }

		bool UseGammalt { get; }

		double H0 { get; }

		double Ac { get; }

		double U { get; }

		double T { get; }

		double T0 { get; }

		double Ts { get; }

		double Rh { get; }

		double PhiRH { get; }

		double Phi0 { get; }

		double Betac { get; }

		double Betat0 { get; }

		double Betatt0 { get; }

		double Betafc { get; }

		double CreepCoefficient { get; }
	}
}
