using System.Windows.Media;

namespace CI.Geometry2D
{
	/// <summary>
	/// Maps a polyline by a 2D affine matrix (rotation, translation, ...).
	/// </summary>
	public static class PolyLine2DTransform
	{
		/// <summary>
		/// A copy of the polyline with every point mapped by the matrix; the polyline given is left
		/// as it is. An arc keeps its kind, its middle point mapped with its ends.
		/// </summary>
		public static PolyLine2D Transform(IPolyLine2D polyline, ref Matrix matrix)
		{
			var result = new PolyLine2D(polyline);
			TransformInPlace(result, ref matrix);
			return result;
		}

		internal static void TransformInPlace(IPolyLine2D polyline, ref Matrix matrix)
		{
			if (polyline == null)
			{
				return;
			}
			polyline.StartPoint = matrix.Transform(polyline.StartPoint);
			foreach (ISegment2D segment in polyline.Segments)
			{
				segment.EndPoint = matrix.Transform(segment.EndPoint);
				if (segment is ICircularArcSegment2D arc)
				{
					arc.Point = matrix.Transform(arc.Point);
				}
				else if (segment is ParabolicArcSegment2D parabola)
				{
					parabola.Point = matrix.Transform(parabola.Point);
				}
			}
		}
	}
}
