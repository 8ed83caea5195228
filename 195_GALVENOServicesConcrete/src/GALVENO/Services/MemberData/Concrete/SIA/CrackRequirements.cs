namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The requirements on crack widths of a member checked by the SIA code (normal, increased or
	/// high), as its member data holds them.
	/// </summary>
	public enum CrackRequirements
	{
		Normal,
		Increased,
		High,
	}
}
