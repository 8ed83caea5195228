namespace ConDesignBrowserUI.ViewModel
{
	/// <summary>
	/// Type of filter which can be applied to search options
	/// </summary>
	public enum TopologyFilter
	{
		/// <summary>
		/// No topology filter
		/// </summary>
		None,

		/// <summary>
		/// Current topology is selected in model
		/// </summary>
		Current,

		/// <summary>
		/// Custom selected typology
		/// </summary>
		Selection,

		/// <summary>
		/// Another name of <see cref="None"/>: any topology.
		/// </summary>
		Any = None
	}
}
