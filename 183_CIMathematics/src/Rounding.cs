namespace CI.Mathematics
{
	/// <summary>
	/// Rounding of values to a multiple of a precision.
	/// </summary>
	public static class Rounding
	{
		/// <summary>
		/// The value rounded to a multiple of the precision: "up" rounds up, "down" rounds down,
		/// any other mode (none given: "") to the nearest multiple. A value that is a multiple within
		/// a millionth of the precision stays that multiple; a precision of zero or less leaves the
		/// value as it is. Callers call it on the value too, and name the mode <c>thickness</c>.
		/// </summary>
		public static double Mround2(this double value, double precision, string thickness = "")
		{
			if (precision <= 0.0)
			{
				return value;
			}

			double steps = value / precision;
			double nearest = System.Math.Round(steps);
			if (System.Math.Abs(steps - nearest) < 1e-6)
			{
				return nearest * precision;
			}

			switch (thickness)
			{
				case "up":
					return System.Math.Ceiling(steps) * precision;
				case "down":
					return System.Math.Floor(steps) * precision;
				default:
					return nearest * precision;
			}
		}
	}
}
