using System;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Reinforcing steel of EN 1992-1-1.
	/// </summary>
	[Serializable]
	public class MatReinforcementECEN : MaterialReinforcement, IMatReinforcementECEN
	{
		public double CoeffFtkByFyk { get; set; }

		public double Ftk => CoeffFtkByFyk * Fyk;

		public ReinfDiagramType DiagramType { get; set; }

		public ReinfType Type { get; set; }

		public ReinfBarSurface SurfaceType => BarSurface;

		public ReinfClass Class { get; set; }

		public ReinfFabrication Fabrication { get; set; }

		public ReinfFireDiagramType FireDiagramType { get; set; }
	}
}
