namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>The end of a beam's span that a support stands at.</summary>
	public enum TypeOfSupportPosition
	{
		Left,

		Right,
	}
}
