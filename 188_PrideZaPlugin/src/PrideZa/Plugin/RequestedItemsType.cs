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
	}
}
