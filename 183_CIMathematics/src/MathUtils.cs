namespace CI.Mathematics
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance.
	/// </summary>
	public static class MathUtils
	{
		/// <summary>
		/// True where the value lies within the tolerance of zero.
		/// </summary>
		public static bool EqValues(double value, double tolerance)
		{
			return System.Math.Abs(value) <= tolerance;
		}

		/// <summary>
		/// True where a is less than b, or equal within the tolerance.
		/// </summary>
		public static bool LessEqual(double a, double b, double tolerance)
		{
			return a <= b + tolerance;
		}

		/// <summary>
		/// True where a is more than b, or equal within the tolerance.
		/// </summary>
		public static bool MoreEqual(double a, double b, double tolerance)
		{
			return a >= b - tolerance;
		}
	}
}
