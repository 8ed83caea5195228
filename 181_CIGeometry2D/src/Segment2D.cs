using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A straight 2D segment, and the base of the segments of a polyline. In a polyline a segment
	/// starts where the one before it ends, and the calls take that start point; a segment drawn on
	/// its own holds its <see cref="StartPoint"/> as well.
	/// </summary>
	public class Segment2D : ISegment2D
	{
		public Segment2D()
		{
		}

		public Segment2D(Point startPoint, Point endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		/// <summary>The start of a segment that stands on its own, outside a polyline.</summary>
		public Point StartPoint { get; set; }

		public Point EndPoint { get; set; }

		public virtual double GetLength(ref Point startPoint)
		{
			return (EndPoint - startPoint).Length;
		}

		public virtual Point GetPointOnSegment(ref Point startPoint, double relativePosition)
		{
			return startPoint + ((EndPoint - startPoint) * relativePosition);
		}

		public virtual Vector GetTangentOnSegment(ref Point startPoint, double relativePosition)
		{
			Vector direction = EndPoint - startPoint;
			direction.Normalize();
			return direction;
		}

		public virtual Rect GetBounds(ref Point startPoint)
		{
			return new Rect(startPoint, EndPoint);
		}

		public Rect GetBounds(Point startPoint)
		{
			return GetBounds(ref startPoint);
		}

		public virtual ISegment2D CloneSegment()
		{
			return new Segment2D(StartPoint, EndPoint);
		}
	}
}
