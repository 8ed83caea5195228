namespace SyneLin.OpenModel
{
	/// <summary>The AISC steel setup of the exchange model: the resistance (phi) and safety (omega) factors.</summary>
	public class SteelSetupAISC : SteelSetup
	{
		public double BoltTensileShear_Phi { get; set; }
		public double BoltTensileShear_Omega { get; set; }
		public double BoltTensileShearCombined_Phi { get; set; }
		public double BoltTensileShearCombined_Omega { get; set; }
		public double BoltBearing_Phi { get; set; }
		public double BoltBearing_Omega { get; set; }
		public double FilletWelds_Phi { get; set; }
		public double FilletWelds_Omega { get; set; }
		public double MaterialFy_Phi { get; set; }
		public double MaterialFy_Omega { get; set; }
		public double BoltSlipRes_Phi { get; set; }
		public double BoltSlipRes_Omega { get; set; }
		public double ReductionFactorTension { get; set; }
		public double ReductionFactorShear { get; set; }
	}
}
