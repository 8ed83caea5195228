namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Ratio"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class RatioConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="RatioConverter"/> class.</summary>
		public RatioConverter()
			: base(UnitsEnum.Ratio)
		{
		}
	}
}
