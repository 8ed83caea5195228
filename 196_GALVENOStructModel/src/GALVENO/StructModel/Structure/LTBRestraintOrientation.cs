namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The flange, or the centre, of the member's section that a lateral-torsional buckling
	/// restraint holds.
	/// </summary>
	public enum LTBRestraintOrientation
	{
		Top,
		Bottom,
		Both,
		Centre,

		// The names the checks and views use for the flanges above.
		Upper = Top,
		UPPER = Top,
		Lower = Bottom,
		LOWER = Bottom,
		BOTH = Both,
		TopBottom = Both,
	}
}
