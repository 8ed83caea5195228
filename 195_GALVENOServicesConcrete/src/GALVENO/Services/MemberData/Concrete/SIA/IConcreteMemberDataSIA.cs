namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// Concrete member data checked to the SIA code.
	/// </summary>
	public interface IConcreteMemberDataSIA : IConcreteMemberData
	{
	}
}
