namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Prestressing steel (wire, strand or bar): the diameter, area and number of wires of one unit,
	/// and its relaxation.
	/// </summary>
	public interface IMatPrestressSteel : IMaterial
	{
		double Diameter { get; set; }

		double Area { get; set; }

		/// <summary>The number of wires of one unit (a strand's wires; 1 for a wire or bar).</summary>
		int NumberOfWires { get; }

		/// <summary>The relaxation of the steel.</summary>
		IRelaxationTable RelaxationTable { get; }
	}
}
