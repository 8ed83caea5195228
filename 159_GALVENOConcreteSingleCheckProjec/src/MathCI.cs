namespace GALVENO.Concrete.DataModel
{
	/// <summary>
	/// Comparisons of two numbers within a tolerance: numbers closer than the tolerance are equal.
	/// </summary>
	public static class MathCI
	{
		public static bool Equal(double a, double b, double tolerance)
		{
			return CI.Math.Numerical.IsEqual(a, b, tolerance);
		}

		public static bool Less(double a, double b, double tolerance)
		{
			return CI.Math.Numerical.IsLesser(a, b, tolerance);
		}

		public static bool Greater(double a, double b, double tolerance)
		{
			return CI.Math.Numerical.IsGreater(a, b, tolerance);
		}

		public static bool LessOrEqual(double a, double b, double tolerance)
		{
			return CI.Math.Numerical.IsLesserOrEqual(a, b, tolerance);
		}

		public static bool GreaterOrEqual(double a, double b, double tolerance)
		{
			return CI.Math.Numerical.IsGreaterOrEqual(a, b, tolerance);
		}
	}
}
