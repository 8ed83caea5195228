namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Prestressing steel of EN 1992-1-1 (3.3): tensile strength fpk, 0.1% proof stress fp0,1k and
	/// the strain at maximum load εuk, with the forces of one unit and the steel's kind.
	/// </summary>
	public interface IMatPrestressSteelECEN : IMatPrestressSteel
	{
		double Fpk { get; set; }

		double Fp01k { get; set; }

		double Epsuk { get; set; }

		/// <summary>The kind of the steel.</summary>
		PrestressSteelType Type { get; set; }

		/// <summary>The kind of the steel (<see cref="Type"/>), under the name the EC2 concrete diagram reads.</summary>
		PrestressSteelType TypePrestressSteel { get; }

		/// <summary>The stress-strain diagram of the steel.</summary>
		ReinfDiagramType DiagramType { get; set; }

		/// <summary>The surface of the steel, which its bond depends on.</summary>
		SurfaceCharacteristicType SurfaceCharacteristic { get; set; }

		/// <summary>How the steel is made.</summary>
		ProductionType Production { get; set; }

		/// <summary>The relaxation class (EN 1992-1-1 3.3.2(4)), told by <see cref="Production"/>.</summary>
		RelaxationClassType RelaxationClass { get; }

		/// <summary>The maximum force of one unit (EN 10138): fpk times the area.</summary>
		double Fm { get; }

		/// <summary>The 0.1% proof force of one unit (EN 10138): fp0,1k times the area.</summary>
		double Fp01 { get; }

		/// <summary>The total elongation at the maximum force (EN 10138), the steel's εuk.</summary>
		double Agt { get; }

		/// <summary>The value fr of the steel, as given.</summary>
		double Fr { get; }
	}
}
