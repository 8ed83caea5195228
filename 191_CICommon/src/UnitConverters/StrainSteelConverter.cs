namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a plastic strain of steel (a check's limit and its largest value) from its SI base
	/// unit into the unit chosen for strains, and back.
	/// </summary>
	public class StrainSteelConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="StrainSteelConverter"/> class.</summary>
		public StrainSteelConverter()
			: base(UnitsEnum.Strain)
		{
		}
	}
}
