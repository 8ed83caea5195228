using CI.DataModel;

namespace CI.Geometry3D
{
	/// <summary>
	/// A point that lies on a region: a point picked on a plate or wall, kept with the region it
	/// belongs to. It is a model item, so the handlers store it and tell its changes.
	/// </summary>
	public class PointOnRegion : ElementBase, IPointOnRegion
	{
		public PointOnRegion(IRegion3D region, IPoint3D point)
		{
			Region = region;
			X = point.X;
			Y = point.Y;
			Z = point.Z;
		}

		/// <summary>
		/// The region the point lies on.
		/// </summary>
		public IRegion3D Region { get; set; }

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }
	}
}
