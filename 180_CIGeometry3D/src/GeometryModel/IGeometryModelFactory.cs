using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// Makes the nodes of the geometry model: a node at a point, and a node at a point on a line, and a node at a point on a region.
	/// </summary>
	public interface IGeometryModelFactory
	{
		ElementBase CreateNode(IPoint3D point);

		INodeOnLine CreateNodeOnLine(IPointOnLine pointOnLine);

		/// <summary>
		/// A node at a point on a region (a NodeOnRegion).
		/// </summary>
		ElementBase CreateNodeOnRegion(IPointOnRegion pointOnRegion);
	}
}
