namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PLL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class PLLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="PLLConverter"/> class.</summary>
		public PLLConverter()
			: base(UnitsEnum.PLL)
		{
		}
	}
}
