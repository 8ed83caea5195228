namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Prestressing steel of EN 1992-1-1 (3.3): tensile strength fpk, 0.1% proof stress fp0,1k and
	/// the strain at maximum load εuk.
	/// </summary>
	public interface IMatPrestressSteelECEN : IMatPrestressSteel
	{
		double Fpk { get; set; }

		double Fp01k { get; set; }

		double Epsuk { get; set; }

		/// <summary>The kind of the steel.</summary>
		PrestressSteelType Type { get; set; }

		/// <summary>The stress-strain diagram of the steel.</summary>
		ReinfDiagramType DiagramType { get; set; }
	}
}
