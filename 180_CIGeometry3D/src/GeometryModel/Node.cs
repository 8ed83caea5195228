using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// A model node placed at a point; moving the node moves that point.
	/// </summary>
	public class Node : ElementBase, INode
	{
		public Node(IPoint3D basePoint)
		{
			BasePoint = basePoint;
		}

		public IPoint3D BasePoint { get; set; }
	}
}
