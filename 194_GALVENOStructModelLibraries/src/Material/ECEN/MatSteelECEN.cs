using System;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Structural steel of EN 1993-1-1 (Table 3.1): the strengths of parts thicker than 40 mm are
	/// fy40 and fu40.
	/// </summary>
	[Serializable]
	public class MatSteelECEN : MaterialSteel, IMatSteelECEN
	{
		/// <summary>The thickness up to which fy and fu hold.</summary>
		public const double ThicknessLimit = 0.040;

		public double fy40 { get; set; }

		public double fu40 { get; set; }

		public double Over_Rt { get; set; }

		public override double GetFy(double thickness)
		{
			return thickness > ThicknessLimit ? fy40 : fy;
		}

		public override double GetFu(double thickness)
		{
			return thickness > ThicknessLimit ? fu40 : fu;
		}
	}
}
