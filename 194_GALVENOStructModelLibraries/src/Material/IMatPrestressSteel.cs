namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Prestressing steel (wire, strand or bar): the diameter and area of one unit.
	/// </summary>
	public interface IMatPrestressSteel : IMaterial
	{
		double Diameter { get; set; }

		double Area { get; set; }
	}
}
