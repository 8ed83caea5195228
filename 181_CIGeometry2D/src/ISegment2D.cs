using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A segment of a 2D polyline. It holds its end point only: it starts where the segment before
	/// it ends, or at the polyline's start point, which the calls take by reference.
	/// </summary>
	public interface ISegment2D
	{
		Point EndPoint { get; set; }

		double GetLength(ref Point startPoint);

		/// <summary>
		/// The point at the relative position of the segment's length.
		/// </summary>
		Point GetPointOnSegment(ref Point startPoint, double relativePosition);

		/// <summary>
		/// The unit tangent at the relative position, in the direction of the segment.
		/// </summary>
		Vector GetTangentOnSegment(ref Point startPoint, double relativePosition);

		/// <summary>
		/// The smallest axis-aligned rectangle holding the segment (an arc's bulge included).
		/// </summary>
		Rect GetBounds(ref Point startPoint);

		/// <inheritdoc cref="GetBounds(ref Point)"/>
		Rect GetBounds(Point startPoint);

		ISegment2D CloneSegment();
	}
}
