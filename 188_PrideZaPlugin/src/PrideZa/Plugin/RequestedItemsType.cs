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
		Member,
		Members,
		MemberWithConnections,
		ConnectionOnly,
		ByConnection,
		BulkSelection,
		BulkLoadConnection,
		LoadConnection,
		LoadSubstructure,
		AllElementsDefinedByBIMItems,
		Materials,
		Stored,

		/// <summary>One picked joint, the joints found in a picked set and a substructure, under
		/// the names that the Advance Steel link (151) gives them; the checkbot asks for the joints
		/// of a picked set as Connections (as 152's copy of the link answers it).</summary>
		SINGLESELECTION = SingleConnection,
		BESTPICK = Connections,
		SUBSTRUCTURE = Substructure,

		/// <summary>The members that no joint holds (the checkbot's catch-all group, id -1), under the
		/// name that the Revit link (138) gives it.</summary>
		All = Substructure,

		/// <summary>The joints of the selection, under the name that the ETABS plug-in (045) asks for.</summary>
		BIMItems = Connections,

		/// <summary>The selected frames as members, under the name that the ETABS plug-in (045) asks for.</summary>
		MembersFromItems = Members,

		/// <summary>The selected beams as members, under the name that the STAAD.Pro plug-in (062) asks for.</summary>
		SingleMember = Members,
	}
}
