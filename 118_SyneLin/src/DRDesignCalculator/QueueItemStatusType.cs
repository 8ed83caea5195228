namespace SyneLin.DRDesignCalculator
{
	/// <summary>
	/// Qeue item status.
	/// </summary>
	public enum QueueItemStatusType
	{
		/// <summary>
		/// Model is prepared.
		/// </summary>
		Prepared,
		/// <summary>
		/// Model is launched.
		/// </summary>
		InProcess,
		/// <summary>
		/// Calculation is finished.
		/// </summary>
		Finished
	}
}
