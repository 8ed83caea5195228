using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The characteristics of a section model; the centroid follows from the area and the first
	/// moments.
	/// </summary>
	public class SectModelCalcChar : ISectModelCalcChar
	{
		public double A { get; set; }

		public double Sy { get; set; }

		public double Sz { get; set; }

		public double Iy { get; set; }

		public double Iz { get; set; }

		public double Cgy => A == 0.0 ? 0.0 : Sz / A;

		public double Cgz => A == 0.0 ? 0.0 : Sy / A;

		public double E { get; set; }

		/// <summary>
		/// Moves the axes to the point by the parallel axis rule: S' = S - A d and
		/// I' = I - 2 d S + A d², with d the point's coordinate across the axis.
		/// </summary>
		public ISectModelCalcChar GetMoved(Point origin)
		{
			return new SectModelCalcChar
			{
				A = A,
				Sy = Sy - (A * origin.Y),
				Sz = Sz - (A * origin.X),
				Iy = Iy - (2.0 * origin.Y * Sy) + (A * origin.Y * origin.Y),
				Iz = Iz - (2.0 * origin.X * Sz) + (A * origin.X * origin.X),
			};
		}
	}
}
