namespace SyneLin.Connections.PDesign
{
	/// <summary>
	/// Weld plates relation
	/// </summary>
	public enum WeldPlatesRelation
	{
        /// <summary>
        /// plate is welded as a rib
        /// </summary>
		Rib,

        /// <summary>
        /// recalculated plate is welded as a doubler
        /// </summary>
		Doubler,

		// Values that files of another version name (WeldStrategy): appended, so stored numbers keep theirs.
		Butt = 2
	}
}
