namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PLLL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class PLLLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="PLLLConverter"/> class.</summary>
		public PLLLConverter()
			: base(UnitsEnum.PLLL)
		{
		}
	}
}
