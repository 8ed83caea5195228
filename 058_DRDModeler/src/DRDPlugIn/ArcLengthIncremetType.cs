namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The load increment of a nonlinear (arc-length) analysis that the checks show: the peak, a
	/// chosen one past the peak, the failure, or the increments on a logarithmic scale.
	/// </summary>
	public enum ArcLengthIncremetType
	{
		Peak,
		PeakVar,
		Failure,
		LogarithmicalIncrement,
	}
}
