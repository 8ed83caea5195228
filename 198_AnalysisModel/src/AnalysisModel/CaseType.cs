namespace AnalysisModel
{
	/// <summary>
	/// The kind of a solver load case.
	/// </summary>
	public enum CaseType
	{
		StabilityAnalysis,

		StabilityAnalysis2nd,
	}
}
