namespace GALVENO.Analysis
{
	/// <summary>
	/// The model of a reinforced section that a calculation asks for: the basic or normal model,
	/// the ultimate, serviceability (characteristic, frequent, quasi-permanent, long-term cracked),
	/// stress-strain, prestressing and design models; Auto lets the calculation choose, and Error
	/// marks a model type that could not be read.
	/// </summary>
	public enum ReinfSectModelType
	{
		Error,
		Auto,
		Basic,
		Normal,
		ULS,
		SLSCharacteristic,
		SLSFrequent,
		SLSQUasiPerl,
		SLSCollCracked,
		StressStrain,
		Prestress,
		DesignModel,
	}
}
