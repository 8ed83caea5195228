namespace GALVENO.Services.Setup.Steel.IND
{
	/// <summary>
	/// The steel setup's resistance factors that the connection checks read.
	/// </summary>
	public interface ISteelSetupIND
	{
		double GammaM0 { get; set; }

		double Bolt_GammaMb { get; set; }

		double Bolt_GammaMf { get; set; }
	}
}
