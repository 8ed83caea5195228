using System.Collections.Generic;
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
		private readonly IList<Point> points;

		public PointInsideInPolygon(IPolygonReader polygon)
		{
			this.points = Enumerable.Range(0, polygon.Count).Select(polygon.GetPointByIndex).ToList();
			this.inside = new PointInsideRegion2D(new Polygon2D(this.points));
		}

		public bool PointIsInside(double x, double y)
		{
			var point = new Point(x, y);
			return this.inside.IsInside(ref point);
		}

		/// <summary>Whether the point lies inside (<see cref="PointIsInside"/>).</summary>
		public bool PointsInside(double x, double y)
		{
			return this.PointIsInside(x, y);
		}

		/// <summary>
		/// Where the vertices of the other polygon lie to this one: all inside (or on the border),
		/// all outside, or some of each.
		/// </summary>
		public int TestInside(PointInsideInPolygon other)
		{
			int insideCount = other.points.Count(p => PointIsInside(p.X, p.Y));
			if (insideCount == other.points.Count)
			{
				return PositionPointToPolygon.PointIsInside;
			}

			return insideCount == 0 ? PositionPointToPolygon.PointIsOutside : PositionPointToPolygon.PointIsPartlyInside;
		}
	}
}
