namespace AnalysisModel
{
	/// <summary>
	/// How the solver run on an analysis model ended.
	/// </summary>
	public interface ISolverStatus
	{
		/// <summary>
		/// Gets whether the run gave results.
		/// </summary>
		bool Result { get; }

		bool IsCompleted { get; }

		StopReasonType StopReason { get; }

		int ErrorCode { get; }

		string Output { get; }

		/// <summary>
		/// Gives this status when the solver has finished; false while it has not.
		/// </summary>
		bool GetStatus(out ISolverStatus status);
	}
}
