using System;

namespace CI.Common
{
	/// <summary>
	/// Comparisons of numbers with a tolerance.
	/// </summary>
	public static class DoubleOperations
	{
		/// <summary>Tells whether the value is zero within the tolerance.</summary>
		public static bool IsZero(double value, double tolerance)
		{
			return System.Math.Abs(value) <= tolerance;
		}
	}
}
