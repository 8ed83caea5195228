namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The kind of a lateral-torsional buckling restraint: a single one, one repeated along the
	/// member at a distance (a point) or holding it all along (a line), or a shortcut restraint.
	/// </summary>
	public enum LTBRestraintType
	{
		Discrete,
		Continuous,
		ShortcutLTB,

		// The names the checks and views use for the kinds above: the repeated point restraint
		// (RepeatN, Distance) is Continous in the LTB fields, Multiple in the buckling picture and
		// SPRING_RESTRAINT in the uncoiled view's dimensions.
		Continous = Continuous,
		Multiple = Continuous,
		SPRING_RESTRAINT = Continuous,
	}
}
