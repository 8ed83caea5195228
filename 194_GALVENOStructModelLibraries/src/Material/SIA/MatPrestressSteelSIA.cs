using System;

namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Prestressing steel of SIA 262, beside EN's <see cref="ECEN.MatPrestressSteelECEN"/>.
	/// </summary>
	[Serializable]
	public class MatPrestressSteelSIA : MaterialPrestressSteel, IMatPrestressSteelSIA
	{
		public double Fpk { get; set; }

		public double Fp01k { get; set; }

		public double Epsuk { get; set; }

		public PrestressSteelTypeSIA Type { get; set; }

		public SurfaceCharacteristicTypeSIA SurfaceCharacteristic { get; set; }

		public RelaxationClassTypeSIA RelaxationClass { get; set; }

		public ReinfDiagramType DiagramType { get; set; }
	}
}
