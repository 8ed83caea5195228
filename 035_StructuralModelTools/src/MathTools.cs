using CI.Math;

namespace StructuralModelTools
{
	/// <summary>
	/// Comparisons of numbers within a tolerance, under the names the structural model tools call them
	/// (<see cref="Numerical"/> does the work).
	/// </summary>
	public static class MathTools
	{
		public static bool IsLesser(double value, double other, double tolerance) => Numerical.IsLesser(value, other, tolerance);

		public static bool IsGreater(double value, double other, double tolerance) => Numerical.IsGreater(value, other, tolerance);

		public static bool IsZero(double value, double tolerance) => Numerical.IsZero(value, tolerance);

		public static bool AlmostZero(double value, double tolerance) => Numerical.IsZero(value, tolerance);

		public static bool AreEqual(double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);

		public static bool AlmostEqual(double value, double other, double tolerance) => Numerical.IsEqual(value, other, tolerance);
	}
}
