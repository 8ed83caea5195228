namespace CI.Math
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance, under the name the drawings call them by.
	/// </summary>
	public static class MathUtils
	{
		public static bool IsZero(double value, double tolerance = Numerical.DefaultTolerance) => Numerical.IsZero(value, tolerance);

		public static bool IsGreater(double a, double b, double tolerance) => Numerical.IsGreater(a, b, tolerance);

		public static bool EqualTol(double a, double b, double tolerance) => Numerical.IsEqual(a, b, tolerance);
	}
}
