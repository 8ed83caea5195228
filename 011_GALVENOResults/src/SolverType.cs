namespace GALVENO.Results
{
	/// <summary>
	/// The solver (or the analysis program) whose results a results location holds.
	/// </summary>
	public enum SolverType
	{
		K2,
		KerInDll,
		StructuralAnalysis,
		EC3,
		Midas,
		TQF,
		TimeHistory,
		ModalAnalysis,
		Direct,
		NewMark,
	}
}
