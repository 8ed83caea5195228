namespace PrideZa.Plugin
{
	/// <summary>
	/// The kind of item of the BIM model that a <see cref="BIMItemId"/> names.
	/// </summary>
	public enum BIMItemType
	{
		Node,
		Member,
		BIMItemsGroup,
		Connection,
		Substructure,

		/// <summary>A member, under the name that 117's STAAD.Pro importer gives it.</summary>
		Bar = Member,

		/// <summary>A node, a member and a joint (a stored group of items) under the names that
		/// the CAD links (151, 059) give them.</summary>
		NODE = Node,
		MEMBER = Member,
		JOINT = BIMItemsGroup,

		/// <summary>A member, under the name that 070's structural model generator gives it.</summary>
		Member1D = Member,

		/// <summary>A selected joint's node, under the name that the ETABS plug-in (045) and 070's
		/// structural model generator give it.</summary>
		ConnectionPoint = Node,
	}
}
