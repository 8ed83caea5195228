namespace AnalysisModel
{
	/// <summary>
	/// Which results the solver writes out.
	/// </summary>
	public enum SolverExportResultType
	{
		AllResults,

		FromNodes,

		LoadQuad4,

		OuterIterations,
	}
}
