namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PLLLLLL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class PLLLLLLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="PLLLLLLConverter"/> class.</summary>
		public PLLLLLLConverter()
			: base(UnitsEnum.PLLLLLL)
		{
		}
	}
}
