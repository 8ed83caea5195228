using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Reinforcing steel.
	/// </summary>
	[Serializable]
	public class MaterialReinforcement : Material, IMatReinforcement
	{
		public double Fyk { get; set; }

		public double Epsuk { get; set; }

		public ReinfBarSurface BarSurface { get; set; }
	}
}
