namespace AnalysisModel
{
	/// <summary>
	/// Why the solver stopped its iterations.
	/// </summary>
	public enum StopReasonType
	{
		COMPUTING_NOT_STARTED,

		DivergedMaxIter,

		DivergedUcrit,

		FminReached,

		INCREMENTS,

		ITERATIONS,

		MaxNumberOfIterationsReached,

		MaxStrainSLS,

		MinStrainSLS,

		NotConverged,

		OptimizationMaxIter,

		Singularity,
	}
}
