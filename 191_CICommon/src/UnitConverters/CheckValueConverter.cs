namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.CheckValue"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class CheckValueConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="CheckValueConverter"/> class.</summary>
		public CheckValueConverter()
			: base(UnitsEnum.CheckValue)
		{
		}
	}
}
