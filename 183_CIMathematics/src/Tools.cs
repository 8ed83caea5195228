using System.Windows;

namespace CI.Mathematics
{
	/// <summary>
	/// Numeric tools.
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// The linear interpolation at x between (x0, y0) and (x1, y1). Outside the interval it
		/// extrapolates where asked, and else keeps to the nearer end's value.
		/// </summary>
		public static double Interpolate(double x0, double y0, double x1, double y1, double x, bool extrapolate)
		{
			if (x1 == x0)
			{
				return y0;
			}

			double t = (x - x0) / (x1 - x0);
			if (!extrapolate)
			{
				t = System.Math.Max(0.0, System.Math.Min(1.0, t));
			}

			return y0 + (t * (y1 - y0));
		}

		/// <summary>
		/// The y at x of the line through the two points.
		/// </summary>
		public static double Interpolate(Point a, Point b, double x, bool extrapolate)
		{
			return Interpolate(a.X, a.Y, b.X, b.Y, x, extrapolate);
		}
	}
}
