namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PLLLL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class PLLLLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="PLLLLConverter"/> class.</summary>
		public PLLLLConverter()
			: base(UnitsEnum.PLLLL)
		{
		}
	}
}
