namespace GALVENO.Services.Setup.Steel.Canada
{
	/// <summary>
	/// The steel setup's resistance factors that the connection checks read.
	/// </summary>
	public interface ISteelSetupCanada
	{
		double Structural_Fi { get; set; }

		double Weld_Fiw { get; set; }
	}
}
