namespace CI.Math
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance, as extensions of double.
	/// </summary>
	public static class Numerical
	{
		public const double DefaultTolerance = 1e-10;

		/// <summary>
		/// True where the value is nearer to zero than the tolerance.
		/// </summary>
		public static bool IsZero(this double value, double tolerance = DefaultTolerance)
		{
			return System.Math.Abs(value) < tolerance;
		}

		public static bool IsApproximatelyZero(this double value, double tolerance) => IsZero(value, tolerance);

		public static bool Equals(this double value, double other, double tolerance) => IsEqual(value, other, tolerance);

		/// <summary>
		/// True where the values differ by the tolerance or less; two infinities of one sign or two NaNs are equal.
		/// </summary>
		public static bool IsEqual(this double value, double other, double tolerance = DefaultTolerance)
		{
			if ((double.IsInfinity(value) && value == other) || (double.IsNaN(value) && double.IsNaN(other)))
			{
				return true;
			}

			return System.Math.Abs(value - other) <= tolerance;
		}

		/// <summary>
		/// True where the value exceeds the other by the tolerance at least.
		/// </summary>
		public static bool IsGreater(this double value, double other, double tolerance = DefaultTolerance)
		{
			return value - other >= tolerance;
		}

		/// <summary>
		/// True where the value falls short of the other by the tolerance at least.
		/// </summary>
		public static bool IsLesser(this double value, double other, double tolerance = DefaultTolerance)
		{
			return other - value >= tolerance;
		}

		public static bool IsGreaterOrEqual(this double value, double other, double tolerance = DefaultTolerance)
		{
			return !IsLesser(value, other, tolerance);
		}

		public static bool IsLesserOrEqual(this double value, double other, double tolerance = DefaultTolerance)
		{
			return !IsGreater(value, other, tolerance);
		}

		/// <summary>
		/// The values of an ordered sequence with those nearer than the tolerance to the last one
		/// kept merged into it (0, 0.0005, 1 with 0.001 gives 0, 1).
		/// </summary>
		public static System.Collections.Generic.IList<double> NearEqualValues(this System.Collections.Generic.IEnumerable<double> orderedValues, double tolerance)
		{
			var values = new System.Collections.Generic.List<double>();
			foreach (double value in orderedValues)
			{
				if (values.Count == 0 || !IsEqual(value, values[values.Count - 1], tolerance))
				{
					values.Add(value);
				}
			}

			return values;
		}

		/// <summary>
		/// True where the values differ by the tolerance or less: an absolute one, as 118's comparers
		/// take it (PBush20Comparer's AreAbsEqual; ConcreteSteelKey's volumes within 10.0).
		/// </summary>
		public static bool ApproxEqual(this double value, double other, double tolerance)
		{
			return System.Math.Abs(value - other) <= tolerance;
		}
	}
}
