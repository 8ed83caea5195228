namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Thickness"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class ThicknessUnitConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="ThicknessUnitConverter"/> class.</summary>
		public ThicknessUnitConverter()
			: base(UnitsEnum.Thickness)
		{
		}
	}
}
