namespace AnalysisModel
{
	/// <summary>
	/// A moment that a load case applies to a node, in global axes.
	/// </summary>
	public class MomentInNode
	{
		public int LoadCaseId { get; set; }

		public int NodeId { get; set; }

		public double Mx { get; set; }

		public double My { get; set; }

		public double Mz { get; set; }
	}
}
