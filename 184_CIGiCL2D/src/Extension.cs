namespace CI.GiCL2D
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance for the 2D drawing geometry (see <see cref="CI.Math.Numerical"/>).
	/// </summary>
	public static class Extension
	{
		public static bool IsZero(double value, double tolerance) => CI.Math.Numerical.IsZero(value, tolerance);

		public static bool IsEqual(double value, double other, double tolerance) => CI.Math.Numerical.IsEqual(value, other, tolerance);

		public static bool IsGreater(double value, double other, double tolerance) => CI.Math.Numerical.IsGreater(value, other, tolerance);

		public static bool IsLesser(double value, double other, double tolerance) => CI.Math.Numerical.IsLesser(value, other, tolerance);

		public static bool IsGreaterOrEqual(double value, double other, double tolerance) => CI.Math.Numerical.IsGreaterOrEqual(value, other, tolerance);

		public static bool IsLesserOrEqual(double value, double other, double tolerance) => CI.Math.Numerical.IsLesserOrEqual(value, other, tolerance);

		public static double Distance(System.Windows.Point a, System.Windows.Point b) => (b - a).Length;

		/// <summary>
		/// True where the points are nearer than the tolerance.
		/// </summary>
		public static bool IsEqual(System.Windows.Point a, System.Windows.Point b, double tolerance) => (b - a).Length <= tolerance;
	}
}
