namespace AnalysisModel
{
	/// <summary>
	/// A support of one node: which of its six degrees of freedom are held.
	/// </summary>
	public interface ISinglePointConstraint
	{
		int Id { get; set; }

		int NodeId { get; set; }

		/// <summary>
		/// Gets the state of the degree of freedom: 0 to 2 the displacements, 3 to 5 the rotations.
		/// </summary>
		DofConstraint this[int dof] { get; }
	}
}
