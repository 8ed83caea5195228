using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace CI.GiCL2D
{
	/// <summary>
	/// A 2D path to draw: a set of polylines of line and arc segments, each from its begin point.
	/// </summary>
	public class Path2D : IEnumerable<Path2D.Polyline>
	{
		private readonly List<Polyline> polylines = new List<Polyline>();

		public Path2D()
		{
		}

		/// <summary>
		/// The path of the points, closed back to the first one where asked.
		/// </summary>
		public Path2D(IEnumerable<Point> points, bool closed, object tag = null)
		{
			polylines.Add(new Polyline(points, closed, tag));
		}

		/// <summary>
		/// The closed path of the rectangle's corners.
		/// </summary>
		public Path2D(Rect2D rect, bool closed, object tag = null)
			: this(new[] { new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom) }, closed, tag)
		{
		}

		/// <summary>
		/// The path of the region's outline and openings, arcs kept as arcs.
		/// </summary>
		public Path2D(IRegion2D region, bool closed)
		{
			AddPolyline(FromPolyLine(region.Outline, closed));
			foreach (IPolyLine2D opening in region.Openings)
			{
				AddPolyline(FromPolyLine(opening, closed));
			}
		}

		public IList<Polyline> Polylines => polylines;

		public Polyline AddPolyline(Point begin)
		{
			return AddPolyline(new Polyline(begin));
		}

		public Polyline Add(Polyline polyline)
		{
			return AddPolyline(polyline);
		}

		public Polyline AddPolyline(Polyline polyline)
		{
			polylines.Add(polyline);
			return polyline;
		}

		/// <summary>
		/// Gets the rectangle that holds the path: the begin and end points of its segments, and the
		/// points of its arcs that lie farthest in each direction.
		/// </summary>
		public Rect2D MakeBoundary()
		{
			Rect2D boundary = Rect2D.Empty;
			foreach (Polyline polyline in polylines)
			{
				Point begin = polyline.Begin;
				boundary.Extend(begin);
				foreach (Segment segment in polyline.Segments)
				{
					if (segment is ArcSegment arcSegment)
					{
						Arc2D arc = arcSegment.Arc2D(begin);
						foreach (Vector direction in new[] { new Vector(1, 0), new Vector(0, 1), new Vector(-1, 0), new Vector(0, -1) })
						{
							Point extreme = arc.Center + (direction * arc.Radius);
							if (arc.IsOnArc(extreme))
							{
								boundary.Extend(extreme);
							}
						}
					}

					boundary.Extend(segment.End);
					begin = segment.End;
				}
			}

			return boundary;
		}

		public IEnumerator<Polyline> GetEnumerator()
		{
			return polylines.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal static Polyline FromPolyLine(IPolyLine2D source, bool closed)
		{
			var polyline = new Polyline(source.StartPoint);
			foreach (ISegment2D segment in source.Segments)
			{
				polyline.Segments.Add(segment is CircularArcSegment2D arc ? new ArcSegment(arc.Point, arc.EndPoint) : new LineSegment(segment.EndPoint));
			}

			if (closed && !source.IsClosed)
			{
				polyline.AddSegment(null);
			}

			return polyline;
		}

		/// <summary>
		/// A chain of segments from the begin point.
		/// </summary>
		public class Polyline
		{
			public Polyline(Point begin)
			{
				Begin = begin;
			}

			public Polyline(IEnumerable<Point> points, bool closed, object tag = null)
			{
				List<Point> list = points.ToList();
				Tag = tag;
				if (list.Count > 0)
				{
					Begin = list[0];
					Segments.AddRange(list.Skip(1).Select(p => (Segment)new LineSegment(p)));
					if (closed)
					{
						AddSegment(null);
					}
				}
			}

			public Point Begin { get; set; }

			public List<Segment> Segments { get; } = new List<Segment>();

			public object Tag { get; set; }

			/// <summary>
			/// Adds a straight segment to the point, or back to the begin point where none is given.
			/// </summary>
			public Segment AddSegment(Point? end)
			{
				var segment = new LineSegment(end ?? Begin);
				Segments.Add(segment);
				return segment;
			}

			/// <summary>
			/// Closes the polyline back to its begin point, unless its last segment ends there.
			/// </summary>
			public void Close()
			{
				if (Segments.Count == 0 || (Segments[Segments.Count - 1].End - Begin).Length > 1e-12)
				{
					AddSegment(null);
				}
			}

			/// <summary>
			/// A copy that runs the other way: it begins at this one's last end point, and each
			/// segment, an arc through the same middle point, ends where this one's began.
			/// </summary>
			public Polyline CloneRevert()
			{
				var starts = new List<Point> { Begin };
				starts.AddRange(Segments.Select(s => s.End));
				var reverted = new Polyline(starts[starts.Count - 1]) { Tag = Tag };
				for (int i = Segments.Count - 1; i >= 0; i--)
				{
					reverted.Segments.Add(Segments[i] is ArcSegment arc ? new ArcSegment(arc.Middle, starts[i]) : new LineSegment(starts[i]));
				}

				return reverted;
			}

			/// <summary>
			/// True where the vertices run clockwise (y up), arcs taken by their middle points.
			/// </summary>
			public bool IsClockwise()
			{
				var points = new List<Point> { Begin };
				foreach (Segment segment in Segments)
				{
					if (segment is ArcSegment arc)
					{
						points.Add(arc.Middle);
					}

					points.Add(segment.End);
				}

				return Funcs2D.PolygonIsClockwise(points);
			}
		}

		/// <summary>
		/// A segment of a polyline to its end point.
		/// </summary>
		public abstract class Segment
		{
			protected Segment(Point end)
			{
				End = end;
			}

			public Point End { get; set; }
		}

		public class LineSegment : Segment
		{
			public LineSegment(Point end)
				: base(end)
			{
			}
		}

		/// <summary>
		/// A circular arc through its middle point to its end point.
		/// </summary>
		public class ArcSegment : Segment
		{
			public ArcSegment(Point middle, Point end)
				: base(end)
			{
				Middle = middle;
			}

			public Point Middle { get; set; }

			/// <summary>Gets the arc that the segment draws from the given begin point (the end of the segment before it).</summary>
			public Arc2D Arc2D(Point begin)
			{
				return new Arc2D(begin, Middle, End);
			}
		}
	}
}
