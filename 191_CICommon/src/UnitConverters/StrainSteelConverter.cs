namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a strain of steel (a plate's plastic strain, checked against its limit) from its SI base unit into
	/// the unit chosen for strains, and back: a <see cref="StrainConverter"/> under the name the connection
	/// check's summary gives it.
	/// </summary>
	public class StrainSteelConverter : StrainConverter
	{
	}
}
