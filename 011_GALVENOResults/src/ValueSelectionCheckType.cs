namespace GALVENO.Results
{
	/// <summary>
	/// Which items a check or report takes.
	/// </summary>
	public enum ValueSelectionCheckType
	{
		AllMembers,
		Members,
		Member,
		SelectedMembers,
		CheckMembers,
		CheckMembersGroups,
		DesignGroup,
		DesignMemberSelection,
		GroupAndMemberItemSelection,
		GroupItemSelection,
		GroupOfBeams,
		Longest
	}
}
