namespace SyneLin.Connections.Data
{
	/// <summary>
	/// StiffeningMember is zero, so an unset value reads as a stiffening member.
	/// </summary>
	public enum AddedMemberType
	{
		StiffeningMember,
		SolidMember,
		Stiffener = StiffeningMember,
		Fin = SolidMember,
	}
}
