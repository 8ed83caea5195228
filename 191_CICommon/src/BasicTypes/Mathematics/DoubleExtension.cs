namespace CI.BasicTypes.Mathematics
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance, as extensions for callers that import
	/// CI.BasicTypes.Mathematics (CI.Math.Numerical's rules).
	/// </summary>
	public static class DoubleExtension
	{
		/// <summary>
		/// True where the value falls short of the limit by more than the tolerance.
		/// </summary>
		public static bool IsLess(this double value, double limit, double tolerance) => CI.Math.Numerical.IsLesser(value, limit, tolerance);

		/// <summary>
		/// True where the value exceeds the limit by more than the tolerance.
		/// </summary>
		public static bool IsGreater(this double value, double limit, double tolerance) => CI.Math.Numerical.IsGreater(value, limit, tolerance);
	}
}
