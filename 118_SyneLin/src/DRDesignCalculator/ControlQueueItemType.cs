namespace SyneLin.DRDesignCalculator
{
	/// <summary>
	/// Type of item.
	/// </summary>
	public enum ControlQueueItemType
	{
		/// <summary>
		/// Insert as first.
		/// </summary>
		First,
		/// <summary>
		/// Insert as last.
		/// </summary>
		Last
	}
}
