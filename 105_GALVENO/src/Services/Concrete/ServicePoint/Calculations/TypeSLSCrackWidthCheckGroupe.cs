namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The groups of crack-width (SLS) checks whose tables the protocol writes. The crack width
	/// table (HtmlTableCrackWidthResult) names the groups that the chapter (ChapterCrackWidthEC2)
	/// hands it under names of its own; they are the same groups.
	/// </summary>
	public enum TypeSLSCrackWidthCheckGroupe
	{
		SummaryOfSection,
		Decompression,
		Sigma,
		TensileReinforcementSigma,
		TensileStress,
		TensileStrain,
		WkCalc = SummaryOfSection,
		Dl = Decompression,
		DeltaSigmaP = Sigma,
		SigmaCFiber = TensileStress,
		EpsilonC = TensileStrain,
	}
}
