namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Number"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class NumberConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="NumberConverter"/> class.</summary>
		public NumberConverter()
			: base(UnitsEnum.Number)
		{
		}
	}
}
