namespace GALVENO.Services.Setup.Steel.CHN
{
	/// <summary>
	/// The steel setup of the code, as the program takes it through its interface.
	/// </summary>
	public interface ISteelSetupCHN
	{
	}
}
