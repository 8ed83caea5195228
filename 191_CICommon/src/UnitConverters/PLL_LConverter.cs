namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PLL_L"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class PLL_LConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="PLL_LConverter"/> class.</summary>
		public PLL_LConverter()
			: base(UnitsEnum.PLL_L)
		{
		}
	}
}
