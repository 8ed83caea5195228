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
	}
}
