namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// Concrete member data checked to EN 1992-1-1.
	/// </summary>
	public interface IConcreteMemberDataEc2 : IConcreteMemberData
	{
	}
}
