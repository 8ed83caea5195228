namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.ReinfRatio"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class ReinfRatioConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="ReinfRatioConverter"/> class.</summary>
		public ReinfRatioConverter()
			: base(UnitsEnum.ReinfRatio)
		{
		}
	}
}
