namespace AnalysisModel
{
	/// <summary>
	/// The state of one degree of freedom of a node under a single point constraint.
	/// </summary>
	public enum DofConstraint
	{
		Free,

		Fixed,
	}
}
