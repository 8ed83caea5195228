using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// A model node placed on a line by its point on that line.
	/// </summary>
	public class NodeOnLine : ElementBase, INodeOnLine
	{
		public NodeOnLine(IPointOnLine basePointOnLine)
		{
			BasePointOnLine = basePointOnLine;
		}

		public IPointOnLine BasePointOnLine { get; set; }
	}
}
