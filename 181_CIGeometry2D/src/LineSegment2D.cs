using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A straight segment of a 2D polyline to its end point.
	/// </summary>
	public class LineSegment2D : Segment2D
	{
		public LineSegment2D()
		{
		}

		public LineSegment2D(Point endPoint)
		{
			EndPoint = endPoint;
		}

		public override ISegment2D CloneSegment()
		{
			return new LineSegment2D(EndPoint);
		}

		public double EndX { get => EndPoint.X; set => EndPoint = new Point(value, EndPoint.Y); }

		public double EndY { get => EndPoint.Y; set => EndPoint = new Point(EndPoint.X, value); }

		public double EndPointX { get => EndX; set => EndX = value; }

		public double EndPointY { get => EndY; set => EndY = value; }
	}
}
