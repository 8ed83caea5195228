namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Stress"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class StressConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="StressConverter"/> class.</summary>
		public StressConverter()
			: base(UnitsEnum.Stress)
		{
		}

		/// <summary>Returns a shared instance.</summary>
		public static StressConverter GetConverter() => Shared;

		private static StressConverter Shared { get; } = new StressConverter();
	}
}
