namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Strain"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class StrainConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="StrainConverter"/> class.</summary>
		public StrainConverter()
			: base(UnitsEnum.Strain)
		{
		}
	}
}
