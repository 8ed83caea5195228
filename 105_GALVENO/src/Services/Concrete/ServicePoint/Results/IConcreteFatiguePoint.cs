using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The fatigue check of the compressed concrete at one point of a section: the stresses, their
	/// equivalent levels and the concrete's fatigue strength, read by name by the protocol's
	/// fatigue tables.
	/// </summary>
	public interface IConcreteFatiguePoint
	{
		double Fck { get; }

		double Fcdfat { get; }

		double SigmacMax { get; }

		double SigmacMin { get; }

		double SigmacdMaxEqu { get; }

		double SigmacdMinEqu { get; }

		double EcdMaxEqu { get; }

		double EcdMinEqu { get; }

		double Requ { get; }

		double Exponent { get; }

		double CheckValue { get; }

		double LimitCheckValue { get; }

		CheckResult Result { get; }
	}
}
