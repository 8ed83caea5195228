namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Types of results location
	/// </summary>
	public enum TypeLocationResult2D
	{
		/// <summary>
		/// Results in centres - element centres
		/// </summary>
		InCentres,
		/// <summary>
		/// Results in nodes - average value of neighbouring elements.
		/// Averaging over elements may back create stress risers thus high inaccuracy - not recommended.
		/// </summary>
		InNodesAvg,
		/// <summary>
		/// Results on edges. Maximum value of all elements that are connected to the same corner.
		/// </summary>
		MaxCentres,
		/// <summary>
		/// Max node values - obvoius.
		/// </summary>
		MaxNodes,
		/// <summary>
		/// Min values among neighbouring elements.
		/// </summary>
		MinCentres,
		/// <summary>
		/// Min node values - obvoius.
		/// </summary>
		MinNodes,
		/// <summary>
		/// Results in CSA nodes. Average value in centre of element.
		/// </summary>
		InCentresCSA,
		/// <summary>
		/// Result values from Analysis model without extrapolation
		/// </summary>
		Base
	}
}
