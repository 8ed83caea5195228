namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The role of a member in a connection or a design member in a substructure. The parts name
	/// some roles in two ways; the names of one role are one value.
	/// </summary>
	public enum ConnectedMemberType
	{
		None,
		Bearing,
		Connected,
		Continuous,
		Single,
		Beam,
		Column,
		Member,
		ConnectableItem,
		Designed,
		AnalyticalModel,
		Results,
		RealMember,
		TheoreticalMember,
		eUvt,
		ConnectedMember = Connected,
		Member1D = Member,
		eRealMember = RealMember,
		Theoretical = TheoreticalMember,
	}
}
