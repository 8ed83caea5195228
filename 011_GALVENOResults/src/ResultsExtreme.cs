namespace GALVENO.Results
{
	/// <summary>
	/// Which results a table, graph or report shows: all of them, the extremes of each section, the
	/// extremes over all, or the governing ones of a check.
	/// </summary>
	public enum ResultsExtreme
	{
		// results and graphs
		None,
		All,
		Normal,
		Extreme,
		MinMax,
		MaxAndMin,
		Min,
		Main,
		MainWithX,
		MainWithY,
		MainWithXY,
		Aeffect,
		// the extremes of each section, of a section picked in the 2D or 3D scene, at nodes
		Section,
		Section1D,
		Section2D,
		Section3D,
		ExtremeNode,
		DesignMatrix,
		// checks
		Design,
		Ultimate,
		SingleCheck,
		FrameMax,
		OverallGroup,
		WorstOverall,
		WorstOverall1D,
		LoadCombinations,
		TheMostFailingLoadCases,
		TheMostFailingLoadCasesPerMember
	}
}
