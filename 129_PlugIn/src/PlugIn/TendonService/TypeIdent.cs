namespace PlugIn.TendonService
{
	/// <summary>
	/// The tendon editor's data kinds: the names its data recorder's type table registers the
	/// data contracts under (t…, …1D, …List) and the child keys the client's editor collections
	/// and view-model lists are kept under.
	/// </summary>
	public enum TypeIdent
	{
		tLTBPointRestraints,
		tLTBLineRestraints,
		TendonMembers1D,
		TendonMemberDataList,
		LTBPointRestraint,
		LTBLineRestraint,
		CblData,
		Member,
		DesignMember,
		TendonMemberData,
	}
}
