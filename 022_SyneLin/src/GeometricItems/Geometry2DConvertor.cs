using System;
using System.Collections.Generic;
using System.Windows;
using CI.Geometry2D;

namespace SyneLin.GeometricItems
{
	/// <summary>
	/// Takes polylines and regions between the geometric items (points and segments with their
	/// values) and CI.Geometry2D's. An arc's value is its rise (see <see cref="PolylineHelper"/>):
	/// a CI arc holds the arc's middle point instead. A point's value, where there is one, follows
	/// its x and y (after an arc's rise).
	/// </summary>
	public static class Geometry2DConvertor
	{
		/// <summary>The region in CI.Geometry2D: its outline and its openings.</summary>
		public static IRegion2D Convert(Region region)
		{
			var result = new Region2D(Convert(region.Outline));
			if (region.PolylineList != null)
			{
				foreach (Polyline opening in region.PolylineList)
				{
					result.AddOpening(Convert(opening));
				}
			}

			return result;
		}

		/// <summary>The polyline in CI.Geometry2D. Parabolas (no CI segment) and Arc2 segments are refused.</summary>
		public static PolyLine2D Convert(Polyline polyline)
		{
			var result = new PolyLine2D(Math.Max(0, polyline.Segments.Count - 1));
			if (polyline.Segments.Count == 0)
			{
				return result;
			}

			Point last = PointOf(polyline.Segments[0]);
			result.StartPoint = last;
			for (int i = 1; i < polyline.Segments.Count; i++)
			{
				Segment segment = polyline.Segments[i];
				Point end = PointOf(segment);
				switch (segment.Type)
				{
					case SegmentType.Point:
					case SegmentType.Straight:
						result.Segments.Add(new LineSegment2D(end));
						break;
					case SegmentType.Arc:
						double rise = segment.Coordinates.Count > 2 ? segment.Coordinates[2] : 0.0;
						if (rise == 0.0)
						{
							result.Segments.Add(new LineSegment2D(end));
							break;
						}

						PolylineHelper.LeftNormal(last.X, last.Y, end.X, end.Y, out double nx, out double ny);
						result.Segments.Add(new CircularArcSegment2D(end, new Point(((last.X + end.X) / 2) + (rise * nx), ((last.Y + end.Y) / 2) + (rise * ny))));
						break;
					default:
						throw new NotSupportedException("A " + segment.Type + " segment has no CI.Geometry2D segment.");
				}

				last = end;
			}

			return result;
		}

		/// <summary>
		/// The region in geometric items. The values, where given, go to its points in order: the
		/// outline's, then each opening's.
		/// </summary>
		public static Region Convert(IRegion2D region, IList<double> values = null)
		{
			int next = 0;
			var result = new Region { Outline = Convert(region.Outline, values, ref next) };
			if (region.Openings != null)
			{
				foreach (IPolyLine2D opening in region.Openings)
				{
					result.PolylineList.Add(Convert(opening, values, ref next));
				}
			}

			return result;
		}

		/// <summary>The polyline in geometric items; the values, where given, go to its start point and segment ends in order.</summary>
		public static Polyline Convert(IPolyLine2D polyline, IList<double> values = null)
		{
			int next = 0;
			return Convert(polyline, values, ref next);
		}

		private static Polyline Convert(IPolyLine2D polyline, IList<double> values, ref int next)
		{
			var result = new Polyline(polyline.Segments.Count + 1);
			Point last = polyline.StartPoint;
			result.Segments.Add(new Segment { Type = SegmentType.Point, Coordinates = Coordinates(last, null, values, ref next) });
			foreach (ISegment2D segment in polyline.Segments)
			{
				Point end = segment.EndPoint;
				if (segment is CircularArcSegment2D arc)
				{
					PolylineHelper.LeftNormal(last.X, last.Y, end.X, end.Y, out double nx, out double ny);
					Point middle = arc.GetPointOnSegment(ref last, 0.5);
					double rise = ((middle.X - ((last.X + end.X) / 2)) * nx) + ((middle.Y - ((last.Y + end.Y) / 2)) * ny);
					result.Segments.Add(new Segment { Type = SegmentType.Arc, Coordinates = Coordinates(end, rise, values, ref next) });
				}
				else
				{
					result.Segments.Add(new Segment { Type = SegmentType.Straight, Coordinates = Coordinates(end, null, values, ref next) });
				}

				last = end;
			}

			return result;
		}

		private static IList<double> Coordinates(Point point, double? rise, IList<double> values, ref int next)
		{
			var coordinates = new List<double> { point.X, point.Y };
			if (rise.HasValue)
			{
				coordinates.Add(rise.Value);
			}

			if (values != null && next < values.Count)
			{
				coordinates.Add(values[next]);
			}

			next++;
			return coordinates;
		}

		private static Point PointOf(Segment segment)
		{
			return new Point(segment.Coordinates[0], segment.Coordinates[1]);
		}
	}
}
