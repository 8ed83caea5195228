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
		ConnectionPoint,
		Substructure,

		/// <summary>A member, under the name that 117's STAAD.Pro importer gives it.</summary>
		Bar = Member,
	}
}
