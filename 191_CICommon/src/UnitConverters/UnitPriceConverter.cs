namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.UnitPrice"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class UnitPriceConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="UnitPriceConverter"/> class.</summary>
		public UnitPriceConverter()
			: base(UnitsEnum.UnitPrice)
		{
		}
	}
}
