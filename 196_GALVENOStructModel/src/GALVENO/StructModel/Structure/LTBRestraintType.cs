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

		/// <summary>An elastic (spring) restraint.</summary>
		SPRING_RESTRAINT,

		// The names the checks and views use for the kinds above.
		Continous = Continuous,
		Multiple = Continuous,
	}
}
