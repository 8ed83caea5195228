using System.Windows;

namespace CI.Math
{
	/// <summary>
	/// Comparisons of real numbers and 2D points within a tolerance.
	/// </summary>
	public static class DoubleUtil
	{
		public static bool IsZero(double value, double tolerance) => Numerical.IsZero(value, tolerance);

		public static bool AreEqual(double a, double b, double tolerance) => Numerical.IsEqual(a, b, tolerance);

		public static bool Eq(double a, double b, double tolerance) => Numerical.IsEqual(a, b, tolerance);

		public static bool GreaterThan(double a, double b, double tolerance) => Numerical.IsGreater(a, b, tolerance);

		public static bool GT(double a, double b, double tolerance) => Numerical.IsGreater(a, b, tolerance);

		public static bool LT(double a, double b, double tolerance) => Numerical.IsLesser(a, b, tolerance);

		/// <summary>
		/// True where a is below b or equal to it within the tolerance (b is zero where not given).
		/// </summary>
		public static bool LE(double a, double b, double tolerance) => Numerical.IsLesserOrEqual(a, b, tolerance);

		public static bool LE(double a, double tolerance) => Numerical.IsLesserOrEqual(a, 0.0, tolerance);

		public static bool GreaterThanOrClose(double a, double b, double tolerance) => Numerical.IsGreaterOrEqual(a, b, tolerance);

		/// <summary>
		/// True where the points are no farther apart than the tolerance.
		/// </summary>
		public static bool AreClose(Point a, Point b, double tolerance) => (a - b).Length <= tolerance;
	}
}
