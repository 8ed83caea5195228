namespace AnalysisModel
{
	/// <summary>
	/// A support of one node of the analysis model.
	/// </summary>
	public class SinglePointConstraint : ISinglePointConstraint
	{
		private readonly DofConstraint[] dofs = new DofConstraint[6];

		public int Id { get; set; }

		public int NodeId { get; set; }

		public int GroupID { get; set; }

		public object MemberSize { get; set; }

		public DofConstraint this[int dof]
		{
			get { return dofs[dof]; }
			set { dofs[dof] = value; }
		}
	}
}
