namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The fixed conversions from seconds in which a time axis marks its ticks: days below a year,
	/// years from a year on (008's PresentGraphs writes the tick values so and these units beside
	/// them).
	/// </summary>
	public static class UnitConverters
	{
		public static Conversion Sec2Days { get; } = new Conversion("d");

		public static Conversion Sec2Years { get; } = new Conversion("y");

		/// <summary>A conversion of seconds, with the unit it gives.</summary>
		public sealed class Conversion
		{
			internal Conversion(string unit)
			{
				Unit = unit;
			}

			public string Unit { get; }
		}
	}
}
