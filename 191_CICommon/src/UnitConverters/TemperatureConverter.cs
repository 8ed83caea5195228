namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Temperature"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class TemperatureConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="TemperatureConverter"/> class.</summary>
		public TemperatureConverter()
			: base(UnitsEnum.Temperature)
		{
		}
	}
}
