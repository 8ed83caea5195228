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
	}
}
