namespace GALVENO.Services.Setup.Steel.RUS
{
	/// <summary>
	/// The steel setup's resistance factors that the connection checks read.
	/// </summary>
	public interface ISteelSetupRUS
	{
		double Structural_Fi { get; set; }

		double Weld_Fiw { get; set; }
	}
}
