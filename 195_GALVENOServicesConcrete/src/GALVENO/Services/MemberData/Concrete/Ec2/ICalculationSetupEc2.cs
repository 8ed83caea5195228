namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The calculation setup of a member checked to EN 1992 (the code's protocol settings and the window read it by this type).
	/// </summary>
	public interface ICalculationSetupEc2 : IMemberDataCalculationSetup
	{
	}
}
