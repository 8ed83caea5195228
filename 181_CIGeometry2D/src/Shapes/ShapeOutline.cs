using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Builds the closed outlines of the parametric shapes: straight segments through the corners
	/// in their order (a corner that repeats the one before, as a haunch of zero size gives, is
	/// left out), and circles of two half arcs.
	/// </summary>
	internal static class ShapeOutline
	{
		public static IPolyLine2D Polygon(IEnumerable<Point> corners)
		{
			var polygon = new Polygon2D();
			foreach (Point corner in corners)
			{
				polygon.AddVertexChecked(corner);
			}

			if (polygon.Count > 1 && (polygon[polygon.Count - 1] - polygon[0]).Length < 1e-9)
			{
				polygon.RemoveAt(polygon.Count - 1);
			}

			var outline = new PolyLine2D(polygon);
			outline.Close();
			return outline;
		}

		public static IPolyLine2D Polygon(params Point[] corners) => Polygon((IEnumerable<Point>)corners);

		/// <summary>The outline through the corners of a shape drawn from y = 0 up, moved down by half its height so that it is centred on the origin.</summary>
		public static IPolyLine2D Polygon(IEnumerable<Point> corners, double height) => Polygon(corners.Select(p => new Point(p.X, p.Y - (height / 2))));

		/// <summary>The corners mirrored about y = height / 2 (a shape turned upside down), in the same turning sense.</summary>
		public static IEnumerable<Point> UpsideDown(IEnumerable<Point> corners, double height) => corners.Select(p => new Point(p.X, height - p.Y)).Reverse();

		/// <summary>The corners mirrored about x = 0, in the same turning sense.</summary>
		public static IEnumerable<Point> MirrorX(IEnumerable<Point> corners) => corners.Select(p => new Point(-p.X, p.Y)).Reverse();

		/// <summary>The corners of a shape symmetric about x = 0, from those of its right side listed from the bottom up.</summary>
		public static IEnumerable<Point> Symmetric(params Point[] rightSide) => rightSide.Concat(MirrorX(rightSide));

		/// <summary>A circle of the radius round the centre, counter-clockwise from its bottom.</summary>
		public static IPolyLine2D Circle(Point centre, double radius)
		{
			var outline = new PolyLine2D { StartPoint = new Point(centre.X, centre.Y - radius) };
			outline.Segments.Add(new CircularArcSegment2D(new Point(centre.X, centre.Y + radius), new Point(centre.X + radius, centre.Y)));
			outline.Segments.Add(new CircularArcSegment2D(outline.StartPoint, new Point(centre.X - radius, centre.Y)));
			return outline;
		}
	}
}
