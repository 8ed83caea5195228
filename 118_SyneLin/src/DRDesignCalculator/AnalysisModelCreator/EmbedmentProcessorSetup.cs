namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>
	/// Settings of the reinforcement embedment processor: the kind of calculation, whether it
	/// refines the previous step, whether embedment volumes are calculated, and the smallest range
	/// over which strains are calculated.
	/// </summary>
	public class EmbedmentProcessorSetup
	{
		public eCalculationType CalculationType { get; set; }

		public bool IsBasedOnPreviousStep { get; set; }

		public bool CalculateEmbedment { get; set; }

		public double MinStrainCalcRange { get; set; }
	}
}
