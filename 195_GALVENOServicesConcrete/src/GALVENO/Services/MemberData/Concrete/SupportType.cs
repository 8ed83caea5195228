namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// How a column end is held in one direction.
	/// </summary>
	public enum SupportType
	{
		Free,
		Hinge,
		Rigid,
	}
}
