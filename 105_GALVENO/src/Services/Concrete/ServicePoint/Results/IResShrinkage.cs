namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The shrinkage strain of the concrete at one time: given by the user or worked out from its drying and autogenous parts (the protocol's shrinkage tables read these by name).
	/// </summary>
	public interface IResShrinkage
	{
		bool Automatic { get; }

		bool UseGammalt { get; }

		double H0 { get; }

		double Ac { get; }

		double U { get; }

		double T { get; }

		double Ts { get; }

		double Rh { get; }

		double Kh { get; }

		double Betaas { get; }

		double Betadstts { get; }

		double Betatts { get; }

		double Epsca { get; }

		double Epscainf { get; }

		double Epscd { get; }

		double Epscd0 { get; }

		double EpscdInf { get; }

		double ShrinkageCoefficient { get; }
	}
}
