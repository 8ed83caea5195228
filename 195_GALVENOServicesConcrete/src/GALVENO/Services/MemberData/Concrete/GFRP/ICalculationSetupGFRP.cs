namespace GALVENO.Services.MemberData.Concrete.GFRP
{
	/// <summary>
	/// The calculation setup of a member reinforced with GFRP bars (the code's protocol settings and the window read it by this type).
	/// </summary>
	public interface ICalculationSetupGFRP : IMemberDataCalculationSetup
	{
	}
}
