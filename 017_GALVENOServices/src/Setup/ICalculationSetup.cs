namespace GALVENO.Services.Setup
{
	/// <summary>
	/// The calculation setup of a check member: what is checked and how.
	/// </summary>
	public interface ICalculationSetup
	{
	}
}
