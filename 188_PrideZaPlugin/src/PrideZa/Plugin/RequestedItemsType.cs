namespace PrideZa.Plugin
{
	/// <summary>
	/// What the application asks the link to hand over from the BIM model.
	/// </summary>
	public enum RequestedItemsType
	{
		Connections,
		Substructure,
		SubstructureOnly,
		Substructures,
		SingleConnection,
		SingleConPoint,
		SingleMember,
		Member,
		Members,
		MemberWithConnections,
		MembersFromItems,
		ConnectionOnly,
		ByConnection,
		BulkSelection,
		BulkLoadConnection,
		LoadConnection,
		LoadSubstructure,
		BIMItems,
		AllElementsDefinedByBIMItems,
		Materials,
		Stored,
		All,

		/// <summary>One picked joint, the joints found in a picked set and a substructure, under
		/// the names that the Advance Steel link (151) gives them.</summary>
		SINGLESELECTION = SingleConnection,
		BESTPICK = BulkSelection,
		SUBSTRUCTURE = Substructure,
	}
}
