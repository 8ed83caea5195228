namespace SyneLin.Connections.Data
{
	/// <summary>
	/// StiffeningMember is zero, so an unset value reads as a stiffening member.
	/// </summary>
	public enum AddedMemberType
	{
		StiffeningMember,
		SolidMember,

		// Values that files of another version name (LibCmdDefines): appended, so stored numbers keep theirs.
		Stiffener = 2,
		Fin = 3   
	}
}
