namespace CI.DataModel
{
	/// <summary>
	/// Which values a limit lets through.
	/// </summary>
	public enum ValueLimiting
	{
		/// <summary>Values from the minimum to the maximum, both included; others are an error.</summary>
		LimitToIntervalError,

		/// <summary>Values from the minimum to the maximum, both included.</summary>
		Inclusive,

		/// <summary>Values between the minimum and the maximum, neither included.</summary>
		Exclusive,

		/// <summary>Values not below the minimum.</summary>
		MinOnly,

		/// <summary>Values not below the minimum.</summary>
		Minimum,

		/// <summary>Values not below the minimum.</summary>
		MoreThanOrEqualToMin,

		/// <summary>Values above the minimum.</summary>
		PositiveValue,

		/// <summary>Values strictly lower than the limit are refused (an opening's width, limit 0).</summary>
		StrictlyLowerThan,

		/// <summary>Values less than the limit are refused (a position on a member, limit 0).</summary>
		Less,
	}
}
