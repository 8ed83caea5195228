using GALVENO.StructModel.Libraries.Material.SIA;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The creep coefficient of the concrete by SIA 262 with what its graphs show: the factors of
	/// the ages and of the humidity (null where the code gives none).
	/// </summary>
	public interface IResCreepSIA
	{
		ConcCementClassSIA CementClass { get; }

		double H0 { get; }

		double Rh { get; }

		double T { get; }

		double T0 { get; }

		/// <summary>Gets the factor of the age at loading.</summary>
		double? Betat0 { get; }

		/// <summary>Gets the factor of the time since loading.</summary>
		double? Betatt0 { get; }

		/// <summary>Gets the humidity factor of the first graph of phiRH.</summary>
		double? GraphPhiRH_A { get; }

		/// <summary>Gets the humidity factor of the second graph of phiRH.</summary>
		double? GraphPhiRH_B { get; }
	}
}
