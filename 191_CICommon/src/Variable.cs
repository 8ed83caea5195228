namespace CI.Common
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance, for callers that import them by name.
	/// </summary>
	public static class Variable
	{
		/// <summary>
		/// True where the value falls short of the limit by the tolerance at least; within the
		/// tolerance the two count as equal.
		/// </summary>
		public static bool IsLess(double value, double limit, double tolerance) => CI.Math.Numerical.IsLesser(value, limit, tolerance);

		/// <summary>
		/// True where the value exceeds the limit by the tolerance at least.
		/// </summary>
		public static bool IsGreater(double value, double limit, double tolerance) => CI.Math.Numerical.IsGreater(value, limit, tolerance);
	}
}
