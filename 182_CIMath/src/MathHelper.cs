namespace CI.Math
{
	/// <summary>
	/// The drawing and result code's comparisons within a tolerance (over <see cref="Numerical"/>),
	/// its clamps and the run of a hatch tick.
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
	}
}
