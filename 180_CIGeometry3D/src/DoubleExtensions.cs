using CI.Math;

namespace CI.Geometry3D
{
	/// <summary>
	/// The comparisons of values within a tolerance under the names that the geometry's and the analysis
	/// model builders' callers use (CI.Math's Numerical holds the rules).
	/// </summary>
	public static class DoubleExtensions
	{
		public static bool AlmostEqual(this double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);

		public static bool AlmostEquals(this double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);

		public static bool DoublesAlmostEqual(double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);

		public static bool IsNearlyEqual(this double value, double other, double tolerance = Numerical.DefaultTolerance) => Numerical.IsEqual(value, other, tolerance);

		public static bool AlmostGreatherThan(this double value, double other, double tolerance) => Numerical.IsGreater(value, other, tolerance);
	}
}
