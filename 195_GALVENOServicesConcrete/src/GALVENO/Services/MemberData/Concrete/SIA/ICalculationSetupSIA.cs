namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The calculation setup of a member checked by the SIA code (the SIA operations read it by this
	/// type; which checks and results are calculated is <see cref="IMemberDataCalculationSetup"/>'s).
	/// </summary>
	public interface ICalculationSetupSIA : IMemberDataCalculationSetup
	{
	}
}
