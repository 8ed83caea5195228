namespace CI.Common.UnitConverters
{
	/// <summary>
	/// How a value is written.
	/// </summary>
	public enum UnitFormat
	{
		/// <summary>A decimal number.</summary>
		Decimal,

		/// <summary>A number with a fraction.</summary>
		Fraction,

		/// <summary>Feet and inches.</summary>
		Imperial,
	}
}
