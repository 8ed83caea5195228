namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Time"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class TimeConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="TimeConverter"/> class.</summary>
		public TimeConverter()
			: base(UnitsEnum.Time)
		{
		}
	}
}
