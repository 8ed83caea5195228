namespace CI.Math
{
	/// <summary>
	/// The drawing and result code's comparisons within a tolerance (over <see cref="Numerical"/>),
	/// its clamps, the run of a hatch tick, and the overlap and crossing of segments and lines.
	/// </summary>
	public static class MathHelper
	{
		public static bool IsEqualWithTol(double a, double b, double tolerance) => Numerical.IsEqual(a, b, tolerance);

		public static bool SoftEquals(double a, double b, double tolerance) => Numerical.IsEqual(a, b, tolerance);

		public static bool IsLess(double a, double b, double tolerance) => Numerical.IsLesser(a, b, tolerance);

		public static bool IsGreater(double a, double b, double tolerance) => Numerical.IsGreater(a, b, tolerance);

		/// <summary>The value, but not below the minimum.</summary>
		public static double GetMin(double value, double minimum) => value < minimum ? minimum : value;

		/// <summary>The value, but not above the maximum.</summary>
		public static double GetMax(double value, double maximum) => value > maximum ? maximum : value;

		/// <summary>
		/// The other leg of a hatch tick drawn at 45 degrees (cot 45° = 1) whose leg is given:
		/// the supports' hatches drop as far as they run, whichever way they go.
		/// </summary>
		public static double Cot(double leg) => System.Math.Abs(leg);

		/// <summary>
		/// Whether two segments (a1-a2, b1-b2) lie on one line and share a piece longer than the
		/// tolerance: 0 where they don't, else the direction of the second along the first (1 the
		/// same way, -1 the other way).
		/// </summary>
		public static int SegmentsOverlap(System.Windows.Point a1, System.Windows.Point a2, System.Windows.Point b1, System.Windows.Point b2, double tolerance)
		{
			System.Windows.Vector a = a2 - a1;
			double length = a.Length;
			if (length <= tolerance)
			{
				return 0;
			}

			a /= length;

			// Both ends of the second segment must lie on the first one's line.
			double distance1 = System.Windows.Vector.CrossProduct(a, b1 - a1);
			double distance2 = System.Windows.Vector.CrossProduct(a, b2 - a1);
			if (System.Math.Abs(distance1) > tolerance || System.Math.Abs(distance2) > tolerance)
			{
				return 0;
			}

			double t1 = a * (b1 - a1);
			double t2 = a * (b2 - a1);
			double overlap = System.Math.Min(length, System.Math.Max(t1, t2)) - System.Math.Max(0.0, System.Math.Min(t1, t2));
			if (overlap <= tolerance)
			{
				return 0;
			}

			return t2 >= t1 ? 1 : -1;
		}

		/// <summary>
		/// The crossing of two lines, each given by a point and a direction; none where the
		/// directions are parallel (their cross product within the tolerance).
		/// </summary>
		public static IntersectionResult Intersect2(System.Windows.Point point1, System.Windows.Vector direction1, System.Windows.Point point2, System.Windows.Vector direction2, out System.Windows.Point intersection, double tolerance)
		{
			double denominator = System.Windows.Vector.CrossProduct(direction1, direction2);
			if (System.Math.Abs(denominator) <= tolerance)
			{
				intersection = new System.Windows.Point(double.NaN, double.NaN);
				return IntersectionResult.NoIntersection;
			}

			double t = System.Windows.Vector.CrossProduct(point2 - point1, direction2) / denominator;
			intersection = point1 + (direction1 * t);
			return IntersectionResult.Intersection;
		}
	}
}
