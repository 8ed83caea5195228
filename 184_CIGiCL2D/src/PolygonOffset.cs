using System.Linq;
using System.Windows;
using Clipper2Lib;

namespace CI.GiCL2D
{
	/// <summary>
	/// Offsets a polygon: each edge moves by the distance to its right (into a clockwise polygon,
	/// out of a counter-clockwise one). The offset may split the polygon into several or leave
	/// none. The work is done by the Clipper2 library.
	/// </summary>
	public class PolygonOffset
	{
		private const int Precision = 8;

		private readonly IPolygonReader polygon;
		private readonly bool closed;
		private readonly bool sharpCorners;

		/// <param name="closed">The last vertex joins the first; else the polyline is widened as an open line.</param>
		/// <param name="sharpCorners">Corners stay sharp (mitred); else they are rounded.</param>
		public PolygonOffset(IPolygonReader polygon, bool closed, bool sharpCorners)
		{
			this.polygon = polygon;
			this.closed = closed;
			this.sharpCorners = sharpCorners;
		}

		public IPolygonReader[] MakeOffset(double offset)
		{
			var path = new PathD(Enumerable.Range(0, this.polygon.Count).Select(i => this.polygon.GetPointByIndex(i)).Select(p => new PointD(p.X, p.Y)));
			if (path.Count < 3)
			{
				return new IPolygonReader[0];
			}

			// Clipper grows a polygon for a positive delta whatever its winding; to the right of
			// the edges is inward only for a clockwise polygon.
			bool clockwise = this.polygon.PolygonIsClockwise();
			double delta = clockwise ? -offset : offset;
			PathsD result = Clipper.InflatePaths(new PathsD { path }, delta, this.sharpCorners ? JoinType.Miter : JoinType.Round, this.closed ? EndType.Polygon : EndType.Butt, 2.0, Precision);
			return result.Select(p => (IPolygonReader)new PolygonReader(p.Select(q => new Point(q.x, q.y)))).ToArray();
		}
	}
}
