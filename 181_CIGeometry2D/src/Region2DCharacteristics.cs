using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Works out the characteristics of 2D regions: the outline's area less the openings'.
	/// An arc is taken as chords of a tenth of a degree at most.
	/// </summary>
	public class Region2DCharacteristics
	{
		public Characteristics.Characteristics Calculate(IRegion2D region)
		{
			return Calculate(new[] { region });
		}

		public Characteristics.Characteristics Calculate(IEnumerable<IRegion2D> regions)
		{
			var result = new Characteristics.Characteristics();
			foreach (IRegion2D region in regions)
			{
				result.AddPolygon(ToPoints(region.Outline), 1.0);
				foreach (IPolyLine2D opening in region.Openings)
				{
					result.AddPolygon(ToPoints(opening), -1.0);
				}
			}

			return result;
		}

		private static IList<Point> ToPoints(IPolyLine2D polyline)
		{
			var points = new List<Point> { polyline.StartPoint };
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D arc)
				{
					int divisions = System.Math.Max(2, (int)System.Math.Ceiling(10.0 * System.Math.Abs(arc.GetAngle(ref start))));
					points.AddRange(Enumerable.Range(1, divisions - 1).Select(i => arc.GetPointOnSegment(ref start, (double)i / divisions)).ToList());
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			return points;
		}
	}
}
