using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A 2D polyline of line and arc segments.
	/// </summary>
	public class PolyLine2D : IPolyLine2D
	{
		private const double Tolerance = 1e-9;

		private readonly List<ISegment2D> segments;

		public PolyLine2D()
		{
			segments = new List<ISegment2D>();
		}

		public PolyLine2D(int capacity)
		{
			segments = new List<ISegment2D>(capacity);
		}

		/// <summary>
		/// A copy of the polyline (its number kept) with copies of its segments.
		/// </summary>
		public PolyLine2D(IPolyLine2D source)
			: this(source.Segments.Count)
		{
			Id = source.Id;
			StartPoint = source.StartPoint;
			segments.AddRange(source.Segments.Select(s => s.CloneSegment()));
		}

		/// <summary>
		/// The polyline of straight segments through the polygon's points, in their order.
		/// </summary>
		public PolyLine2D(IPolygon2D polygon)
			: this(polygon.Count)
		{
			if (polygon.Count > 0)
			{
				StartPoint = polygon[0];
				segments.AddRange(polygon.Skip(1).Select(p => (ISegment2D)new LineSegment2D(p)));
			}
		}

		public int Id { get; set; }

		public Point StartPoint { get; set; }

		/// <summary>The start point's coordinates one by one (the CAD links set them so).</summary>
		public double StartX { get => StartPoint.X; set => StartPoint = new Point(value, StartPoint.Y); }
		public double StartY { get => StartPoint.Y; set => StartPoint = new Point(StartPoint.X, value); }

		public IList<ISegment2D> Segments => segments;

		public bool IsClosed => segments.Count > 0 && (segments[segments.Count - 1].EndPoint - StartPoint).Length < Tolerance;

		public double Length
		{
			get
			{
				double length = 0.0;
				Point start = StartPoint;
				foreach (ISegment2D segment in segments)
				{
					length += segment.GetLength(ref start);
					start = segment.EndPoint;
				}

				return length;
			}
		}

		public Rect Bounds
		{
			get
			{
				var bounds = new Rect(StartPoint, StartPoint);
				Point start = StartPoint;
				foreach (ISegment2D segment in segments)
				{
					if (segment is CircularArcSegment2D)
					{
						foreach (Point extreme in ArcExtremes((CircularArcSegment2D)segment, start))
						{
							bounds.Union(extreme);
						}
					}
					else if (segment is ParabolicArcSegment2D)
					{
						bounds.Union(segment.GetBounds(ref start));
					}

					bounds.Union(segment.EndPoint);
					start = segment.EndPoint;
				}

				return bounds;
			}
		}

		public Rect BoundingBox => Bounds;

		public void Close()
		{
			if (!IsClosed)
			{
				segments.Add(new LineSegment2D(StartPoint));
			}
		}

		public virtual IPolyLine2D Clone()
		{
			return new PolyLine2D(this);
		}

		/// <summary>
		/// The points of the arc's circle at 0, 90, 180 and 270 degrees that lie on the arc.
		/// </summary>
		private static IEnumerable<Point> ArcExtremes(CircularArcSegment2D arc, Point start)
		{
			Point centre = arc.GetCentre(ref start);
			double radius = arc.GetRadius(ref start);
			double from = System.Math.Atan2(start.Y - centre.Y, start.X - centre.X);
			double sweep = arc.GetAngle(ref start) * System.Math.PI / 180.0;
			for (int quarter = 0; quarter < 4; quarter++)
			{
				double angle = quarter * System.Math.PI / 2.0;
				double turned = (sweep >= 0.0 ? angle - from : from - angle) % (2.0 * System.Math.PI);
				if (turned < 0.0)
				{
					turned += 2.0 * System.Math.PI;
				}

				if (turned <= System.Math.Abs(sweep))
				{
					yield return new Point(centre.X + (radius * System.Math.Cos(angle)), centre.Y + (radius * System.Math.Sin(angle)));
				}
			}
		}
	}
}
