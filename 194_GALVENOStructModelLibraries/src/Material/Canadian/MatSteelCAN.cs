using System;

namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Structural steel of CSA S16.
	/// </summary>
	[Serializable]
	public class MatSteelCAN : MaterialSteel, IMatSteelCAN
	{
		public double Over_Rt { get; set; }

		public double fy40 { get; set; }

		public double fu40 { get; set; }
	}
}
