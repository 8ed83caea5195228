namespace GALVENO.Services.Setup.Steel.AUS
{
	/// <summary>
	/// The steel setup's resistance factors that the connection checks read.
	/// </summary>
	public interface ISteelSetupAUS
	{
		double Structural_Fi { get; set; }

		double Weld_Fiw { get; set; }
	}
}
