namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Prestressing steel of the Swiss code (SIA 262).
	/// </summary>
	public interface IMatPrestressSteelSIA : IMatPrestressSteel
	{
		/// <summary>Gets or sets the characteristic tensile strength fpk.</summary>
		double Fpk { get; set; }

		/// <summary>Gets or sets the characteristic 0.1% proof stress fp0.1k.</summary>
		double Fp01k { get; set; }

		/// <summary>Gets or sets the characteristic strain at the maximum load.</summary>
		double Epsuk { get; set; }

		/// <summary>Gets or sets the relaxation of the steel.</summary>
		new IRelaxationTable RelaxationTable { get; set; }

		/// <summary>Gets or sets the number of wires of a strand.</summary>
		new int NumberOfWires { get; set; }

		PrestressSteelTypeSIA Type { get; set; }

		SurfaceCharacteristicTypeSIA SurfaceCharacteristic { get; set; }

		RelaxationClassTypeSIA RelaxationClass { get; set; }

		ReinfDiagramType DiagramType { get; set; }
	}
}
