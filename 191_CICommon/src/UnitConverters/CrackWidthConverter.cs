namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.CrackWidth"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class CrackWidthConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="CrackWidthConverter"/> class.</summary>
		public CrackWidthConverter()
			: base(UnitsEnum.CrackWidth)
		{
		}
	}
}
