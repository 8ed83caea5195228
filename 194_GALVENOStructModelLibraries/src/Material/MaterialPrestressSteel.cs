using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Prestressing steel: one wire, strand or bar of the given diameter and area.
	/// </summary>
	[Serializable]
	public class MaterialPrestressSteel : Material, IMatPrestressSteel
	{
		public double Diameter { get; set; }

		public double Area { get; set; }
	}
}
