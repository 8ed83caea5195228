using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The fatigue check of the reinforcing or prestressing steel at one point of a section: the
	/// stress ranges, the number of cycles and the steel's areas and bond factors, read by name by
	/// the protocol's fatigue tables.
	/// </summary>
	public interface IReinforcementFatiguePoint
	{
		double As { get; }

		double Ap { get; }

		double Phis { get; }

		double Phip { get; }

		double Ksi { get; }

		double Eta { get; }

		double NDash { get; }

		double DeltaSigmaRsk { get; }

		double DeltaSigmaMax { get; }

		double DeltaSigmaEqu { get; }

		double CalculationValue { get; }

		double LimitationValue { get; }

		double CheckValue { get; }

		double LimitCheckValue { get; }

		CheckResult Result { get; }
	}
}
