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

		public int NumberOfWires { get; set; } = 1;

		/// <summary>An interface, so the XML form of a material leaves it out.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public IRelaxationTable RelaxationTable { get; set; }
	}
}
