namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum TypeSLSCrackWidthCheckGroupe
	{
		SummaryOfSection,
		Decompression,
		Sigma,
		TensileReinforcementSigma,
		TensileStress,
		TensileStrain,
		WkCalc,
		Dl,
		DeltaSigmaP,
		SigmaCFiber,
		EpsilonC,
	}
}
