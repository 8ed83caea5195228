using System;

namespace PrideZa.AdvanceSteel
{
	public static class DoubleExtension
	{
		/// <summary>
		/// Shared and writable, so changing it alters every IsZero call made without an explicit
		/// tolerance.
		/// </summary>
		internal static double ZeroTolerance = 1.0E-9;
		/// <summary>
		/// Is zero is based on precision of Advance steel (AsEqualTo).
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		public static bool IsZero(this double number)
		{
			// The test is strict: 5e-10 counts as zero, but 1e-9 itself does not.
			return Math.Abs(number) < ZeroTolerance;
		}
		
		/// <summary>
		/// Is zero with given tolerance.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="tolerance"></param>
		/// <returns></returns>
		public static bool IsZero(this double number, double tolerance)
		{
			return Math.Abs(number) < tolerance;
		}

		/// <summary>
		/// Determines whether the specified values are really equal.
		/// </summary>
		/// <param name="leftValue">The left value.</param>
		/// <param name="rightValue">The right value.</param>
		/// <param name="tolerance">The tolerance.</param>
		/// <returns>
		/// <c>true</c> if  specified values are equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsEqual(this double leftValue, double rightValue, double tolerance = 1E-10)
		{
			// Two infinities count as equal even with opposite signs, and two NaNs count as equal
			// although NaN == NaN is false. Without this, infinity minus infinity gives NaN and
			// the comparison below fails.
			if ((double.IsInfinity(leftValue) && double.IsInfinity(rightValue)) ||
				(double.IsNaN(leftValue) && double.IsNaN(rightValue)))
			{
				return true;
			}

			// Inclusive bound: with tolerance 0.5, 3.0 and 3.5 are equal.
			return Math.Abs(leftValue - rightValue) <= tolerance;
		}

		/// <summary>
		/// Determines whether the specified left value is really greater than right calue.
		/// </summary>
		/// <param name="leftValue">The left value.</param>
		/// <param name="rightValue">The right value.</param>
		/// <param name="tolerance">The tolerance.</param>
		/// <returns>
		///   <c>true</c> if the specified left value is greater; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGreater(this double leftValue, double rightValue, double tolerance = 1E-10)
		{
			// Left must exceed right by at least the tolerance: with 0.5, 3.5 is greater than 3.0,
			// but 3.4 is not. A NaN operand yields false.
			return leftValue - rightValue >= tolerance;
		}

		/// <summary>
		/// Determines whether the specified left value is really greater or equal to right calue.
		/// </summary>
		/// <param name="leftValue">The left value.</param>
		/// <param name="rightValue">The right value.</param>
		/// <param name="tolerance">The tolerance.</param>
		/// <returns>
		///   <c>true</c> if the specified left value is greater or equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGreaterOrEqual(this double leftValue, double rightValue, double tolerance = 1E-10)
		{
			if ((double.IsInfinity(leftValue) && double.IsInfinity(rightValue)) ||
				(double.IsNaN(leftValue) && double.IsNaN(rightValue)))
			{
				return true;
			}

			// Left may fall short of right by up to the tolerance: with 0.5, 2.6 still counts as
			// greater or equal to 3.0.
			return rightValue - leftValue <= tolerance;
		}

	}

}
