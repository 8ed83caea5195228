namespace GALVENO.Services.Setup.Steel.American
{
	/// <summary>
	/// The steel setup's resistance factors that the connection checks read.
	/// </summary>
	public interface ISteelSetupAISC
	{
		double ReductionFactorTension { get; set; }

		double ReductionFactorShear { get; set; }

		double BoltTensileShear_Omega { get; set; }

		double BoltTensileShearCombined_Omega { get; set; }

		double BoltBearing_Omega { get; set; }

		double FilletWelds_Omega { get; set; }

		double BoltTensileShear_Phi { get; set; }

		double BoltTensileShearCombined_Phi { get; set; }

		double BoltBearing_Phi { get; set; }

		double FilletWelds_Phi { get; set; }

		double MaterialFy_Omega { get; set; }

		double MaterialFy_Phi { get; set; }

		double BoltSlipRes_Phi { get; set; }

		double BoltSlipRes_Omega { get; set; }
	}
}
