namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The importance of a checked member (a major or a minor member of the structure), as its
	/// member data holds it.
	/// </summary>
	public enum MemberImportance
	{
		Major,
		Minor,
	}
}
