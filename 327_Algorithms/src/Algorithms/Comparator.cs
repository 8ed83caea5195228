using CI.Math;

namespace Algorithms
{
	/// <summary>
	/// Comparisons of computed values within a tolerance.
	/// </summary>
	public static class Comparator
	{
		/// <summary>
		/// True where the value lies within the tolerance of zero.
		/// </summary>
		public static bool IsZero(double value, double tolerance)
		{
			return Numerical.IsZero(value, tolerance);
		}
	}
}
