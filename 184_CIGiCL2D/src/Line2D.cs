using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A straight line of the plane from its first to its last point.
	/// </summary>
	public class Line2D
	{
		public Line2D(double x1, double y1, double x2, double y2)
		{
			FirstPoint = new Point(x1, y1);
			LastPoint = new Point(x2, y2);
		}

		public Line2D(Point firstPoint, Point lastPoint)
		{
			FirstPoint = firstPoint;
			LastPoint = lastPoint;
		}

		public Point FirstPoint { get; set; }

		public Point LastPoint { get; set; }

		public Point Begin { get => FirstPoint; set => FirstPoint = value; }

		public Point End { get => LastPoint; set => LastPoint = value; }
	}
}
