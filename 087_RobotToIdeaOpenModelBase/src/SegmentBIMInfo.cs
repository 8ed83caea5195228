using RobotOM;

namespace RobotToIdeaOpenModelBase
{
	/// <summary>A Robot bar as a straight segment between its two nodes.</summary>
	public class SegmentBIMInfo
	{
		public int BarNumber { get; set; }
		public IRobotNode Start { get; set; }
		public IRobotNode End { get; set; }
	}
}
