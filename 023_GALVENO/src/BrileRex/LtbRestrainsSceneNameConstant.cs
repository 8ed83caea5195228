namespace GALVENO.BrileRex
{
	/// <summary>
	/// The info the buckling length picture gives the scene items of its lateral-torsional
	/// restraints (one block of markers per restraint), so they can be told from the other items.
	/// </summary>
	public static class LtbRestrainsSceneNameConstant
	{
		public const string LtbRestraintsItem = "LtbRestraintsItem";
	}
}
