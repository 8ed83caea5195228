using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// A model node placed on a region by its point on that region.
	/// </summary>
	public class NodeOnRegion : ElementBase
	{
		public NodeOnRegion(IPointOnRegion basePointOnRegion)
		{
			BasePointOnRegion = basePointOnRegion;
		}

		public IPointOnRegion BasePointOnRegion { get; set; }
	}
}
