namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.ShortTime"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class ShortTimeConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="ShortTimeConverter"/> class.</summary>
		public ShortTimeConverter()
			: base(UnitsEnum.ShortTime)
		{
		}
	}
}
