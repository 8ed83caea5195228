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

		public PrestressSteelType TypePrestressSteel => Type;

		public ReinfDiagramType DiagramType { get; set; }

		public SurfaceCharacteristicType SurfaceCharacteristic { get; set; }

		public ProductionType Production { get; set; }

		/// <summary>Wires are of the wire class, bars of the bar class, strands of low relaxation.</summary>
		public RelaxationClassType RelaxationClass
		{
			get
			{
				switch (Production)
				{
					case ProductionType.WireAS:
					case ProductionType.WireDS:
						return RelaxationClassType.Wire;
					case ProductionType.BarHR:
					case ProductionType.BarCD:
						return RelaxationClassType.Bar;
					default:
						return RelaxationClassType.StrandLowRelaxation;
				}
			}
		}

		public double Fm => Fpk * Area;

		public double Fp01 => Fp01k * Area;

		public double Agt => Epsuk;

		public double Fr { get; set; }
	}
}
