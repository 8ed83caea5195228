namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Concrete of EN 1992-1-1:2004 with the rest of its Table 3.1: the mean compressive strength,
	/// the 5% and 95% fractiles of the tensile strength, the strains of the parabola-rectangle and
	/// bilinear diagrams, the parabola's exponent, the aggregate size and the cement class.
	/// </summary>
	public interface IMatConcreteEN2004 : IMatConcreteECEN
	{
		/// <summary>Mean compressive strength fcm.</summary>
		double Fcm { get; }

		/// <summary>Characteristic tensile strength, 95% fractile, fctk,0.95.</summary>
		double Fctk_0_95 { get; }

		/// <summary>The exponent n of the parabola.</summary>
		double NFactor { get; }

		/// <summary>The largest aggregate size.</summary>
		double StoneDiameter { get; set; }

		/// <summary>The cement class (EN 1992-1-1 3.1.2(6)).</summary>
		ConcCementClass CementClass { get; set; }

		/// <summary>The coefficient s of the cement class; the flag is an annex's NCI rule for high-strength concrete.</summary>
		double GetCementClassCoeff(bool highStrength);
	}
}
