using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Recognises the shape of a cross-section from its outline.
	/// </summary>
	public static class RegionRecognition
	{
		/// <summary>
		/// Finds the centre line of an open thin-walled (cold-formed) section of one thickness from
		/// its closed outline: two end edges as long as the thickness (within the tolerance) part
		/// the outline into two chains that run side by side, each edge of the one parallel to its
		/// mate of the other at the thickness. The centre line runs from the middle of the one end
		/// edge through the middles of the chains' matching corners to the middle of the other.
		/// Returns false, leaving <paramref name="centerLines"/> as it is, where the outline is not
		/// such a section. An arc of the outline counts through its middle point.
		/// </summary>
		public static bool TryGetCenterlineOfOpenCFSection(IPolyLine2D outline, double thickness, ref IList<IPolyLine2D> centerLines, double tolerance)
		{
			List<Point> points = Corners(outline);
			int n = points.Count;
			if (n < 4)
			{
				return false;
			}

			var ends = Enumerable.Range(0, n).Where(i => System.Math.Abs((points[(i + 1) % n] - points[i]).Length - thickness) <= tolerance).ToList();
			for (int a = 0; a < ends.Count; a++)
			{
				for (int b = a + 1; b < ends.Count; b++)
				{
					int i = ends[a], j = ends[b];

					// One side from the end of edge i to the start of edge j; the other from the start of edge i back to the end of edge j.
					var first = new List<Point>();
					for (int k = i + 1; k <= j; k++)
					{
						first.Add(points[k % n]);
					}

					var second = new List<Point>();
					for (int k = i; k != j; k = (k - 1 + n) % n)
					{
						second.Add(points[k]);
					}

					if (first.Count != second.Count || first.Count < 2 || !SideBySide(first, second, thickness, tolerance))
					{
						continue;
					}

					var centerLine = new PolyLine2D(first.Count - 1) { StartPoint = Middle(first[0], second[0]) };
					for (int k = 1; k < first.Count; k++)
					{
						centerLine.Segments.Add(new LineSegment2D(Middle(first[k], second[k])));
					}

					centerLines = new List<IPolyLine2D> { centerLine };
					return true;
				}
			}

			return false;
		}

		/// <summary>True where each edge of the one chain is parallel to its mate of the other, the thickness apart.</summary>
		private static bool SideBySide(IList<Point> first, IList<Point> second, double thickness, double tolerance)
		{
			for (int k = 0; k + 1 < first.Count; k++)
			{
				Vector u = first[k + 1] - first[k];
				Vector v = second[k + 1] - second[k];
				if (u.Length == 0.0 || v.Length == 0.0)
				{
					return false;
				}

				if (System.Math.Abs(Vector.CrossProduct(u, v)) > 0.01 * u.Length * v.Length || (u * v) <= 0.0)
				{
					return false;
				}

				double distance = System.Math.Abs(Vector.CrossProduct(u, second[k] - first[k])) / u.Length;
				if (System.Math.Abs(distance - thickness) > tolerance)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>The outline's corners, without a repeated last point, double points and points on a straight run.</summary>
		private static List<Point> Corners(IPolyLine2D outline)
		{
			var points = new List<Point> { outline.StartPoint };
			foreach (ISegment2D segment in outline.Segments)
			{
				if (segment is CircularArcSegment2D arc)
				{
					points.Add(arc.Point);
				}

				points.Add(segment.EndPoint);
			}

			var distinct = new List<Point>();
			foreach (Point p in points)
			{
				if (distinct.Count == 0 || (p - distinct[distinct.Count - 1]).Length > 1e-9)
				{
					distinct.Add(p);
				}
			}

			while (distinct.Count > 1 && (distinct[0] - distinct[distinct.Count - 1]).Length <= 1e-9)
			{
				distinct.RemoveAt(distinct.Count - 1);
			}

			bool removed = true;
			while (removed && distinct.Count > 2)
			{
				removed = false;
				for (int k = 0; k < distinct.Count; k++)
				{
					Point previous = distinct[(k - 1 + distinct.Count) % distinct.Count];
					Point next = distinct[(k + 1) % distinct.Count];
					Vector u = distinct[k] - previous, v = next - distinct[k];
					if (System.Math.Abs(Vector.CrossProduct(u, v)) <= 1e-9 * u.Length * v.Length && (u * v) > 0.0)
					{
						distinct.RemoveAt(k);
						removed = true;
						break;
					}
				}
			}

			return distinct;
		}

		private static Point Middle(Point a, Point b)
		{
			return new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2);
		}
	}
}
