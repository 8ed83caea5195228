using System;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Prestressing steel of EN 1992-1-1.
	/// </summary>
	[Serializable]
	public class MatPrestressSteelECEN : MaterialPrestressSteel, IMatPrestressSteelECEN
	{
		public double Fpk { get; set; }

		public double Fp01k { get; set; }

		public double Epsuk { get; set; }

		public PrestressSteelType Type { get; set; }

		public ReinfDiagramType DiagramType { get; set; }
	}
}
