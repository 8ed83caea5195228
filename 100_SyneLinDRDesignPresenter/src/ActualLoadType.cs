namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// Which loads the loads scene shows as current, by the tab of the loads task (0: the loads).
	/// </summary>
	public enum ActualLoadType
	{
		/// <summary>The loads of the active case.</summary>
		ActiveLoads,
	}
}
