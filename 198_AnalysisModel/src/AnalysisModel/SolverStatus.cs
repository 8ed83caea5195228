namespace AnalysisModel
{
	/// <summary>
	/// How the solver run on an analysis model ended.
	/// </summary>
	public class SolverStatus : ISolverStatus
	{
		public bool IsCompleted { get; set; }

		public StopReasonType StopReason { get; set; }

		public int ErrorCode { get; set; }

		public string Output { get; set; } = string.Empty;

		public bool Result
		{
			get { return IsCompleted && ErrorCode == 0; }
		}

		public bool GetStatus(out ISolverStatus status)
		{
			status = this;
			return IsCompleted;
		}
	}
}
