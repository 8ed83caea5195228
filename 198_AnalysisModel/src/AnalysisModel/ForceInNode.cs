namespace AnalysisModel
{
	/// <summary>
	/// A force that a load case applies to a node, in global axes.
	/// </summary>
	public class ForceInNode
	{
		public int LoadCaseId { get; set; }

		public int NodeId { get; set; }

		public double Fx { get; set; }

		public double Fy { get; set; }

		public double Fz { get; set; }
	}
}
