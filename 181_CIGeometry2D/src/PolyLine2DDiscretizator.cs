using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Divides a 2D polyline into straight tiles: each segment into NumberOfTiles at least, into
	/// tiles of LengthOfTile at most, and each arc (circular or parabolic) into steps of Angle degrees at most.
	/// </summary>
	public class PolyLine2DDiscretizator
	{
		public int NumberOfTiles { get; set; } = 1;

		public int MinNumberOfTiles { get; set; } = 1;

		public double LengthOfTile { get; set; } = double.MaxValue;

		/// <summary>
		/// The largest angle (degrees) that one tile of an arc may turn.
		/// </summary>
		public double Angle { get; set; } = 5.0;

		/// <summary>
		/// Adds the polyline's vertices, tile by tile, to the polygon (a new one where it is null);
		/// a closed polyline's polygon ends on its start point, as 056's editors read it. The index of the segment
		/// that each added point lies on goes to the indices, where given, one for each point (the
		/// start point's is 0), so that indices[j] is the segment of the polygon's point j.
		/// </summary>
		public void Discretize(IPolyLine2D polyline, ref IPolygon2D polygon, IList<int> indices = null)
		{
			if (polygon == null)
			{
				polygon = new Polygon2D();
			}

			polygon.Add(polyline.StartPoint);
			indices?.Add(0);
			Point start = polyline.StartPoint;
			for (int i = 0; i < polyline.Segments.Count; i++)
			{
				ISegment2D segment = polyline.Segments[i];
				int tiles = GetTiles(segment, start);
				for (int t = 1; t <= tiles; t++)
				{
					polygon.Add(t == tiles ? segment.EndPoint : segment.GetPointOnSegment(ref start, (double)t / tiles));
					indices?.Add(i);
				}

				start = segment.EndPoint;
			}
		}

		private int GetTiles(ISegment2D segment, Point start)
		{
			int tiles = System.Math.Max(NumberOfTiles, MinNumberOfTiles);
			double length = segment.GetLength(ref start);
			if (LengthOfTile > 0.0 && length / LengthOfTile > tiles)
			{
				tiles = (int)System.Math.Ceiling(length / LengthOfTile);
			}

			if (segment is CircularArcSegment2D arc && Angle > 0.0)
			{
				tiles = System.Math.Max(tiles, (int)System.Math.Ceiling(System.Math.Abs(arc.GetAngle(ref start)) / Angle));
			}
			else if (segment is ParabolicArcSegment2D parabola && Angle > 0.0)
			{
				tiles = System.Math.Max(tiles, (int)System.Math.Ceiling(System.Math.Abs(parabola.GetAngle(ref start)) / Angle));
			}

			return System.Math.Max(1, tiles);
		}
	}
}
