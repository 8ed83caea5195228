using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace CI.GiCL2D
{
	/// <summary>
	/// Tells whether points lie inside a polygon; a point on its border counts as inside.
	/// </summary>
	public class PointInsideInPolygon
	{
		private readonly PointInsideRegion2D inside;

		public PointInsideInPolygon(IPolygonReader polygon)
		{
			this.inside = new PointInsideRegion2D(new Polygon2D(Enumerable.Range(0, polygon.Count).Select(polygon.GetPointByIndex)));
		}

		public bool PointIsInside(double x, double y)
		{
			var point = new Point(x, y);
			return this.inside.IsInside(ref point);
		}
	}
}
