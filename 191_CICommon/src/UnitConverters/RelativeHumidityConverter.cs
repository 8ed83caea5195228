namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.RelativeHumidity"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class RelativeHumidityConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="RelativeHumidityConverter"/> class.</summary>
		public RelativeHumidityConverter()
			: base(UnitsEnum.RelativeHumidity)
		{
		}
	}
}
