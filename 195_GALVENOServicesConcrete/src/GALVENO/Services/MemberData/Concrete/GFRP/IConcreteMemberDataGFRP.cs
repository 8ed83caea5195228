namespace GALVENO.Services.MemberData.Concrete.GFRP
{
	/// <summary>
	/// Concrete member data of a member reinforced with GFRP bars.
	/// </summary>
	public interface IConcreteMemberDataGFRP : IConcreteMemberData
	{
	}
}
