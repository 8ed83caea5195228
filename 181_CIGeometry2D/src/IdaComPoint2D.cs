using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A point of the plane that converts to and from the WPF point.
	/// </summary>
	public class IdaComPoint2D
	{
		public IdaComPoint2D()
		{
		}

		public IdaComPoint2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public IdaComPoint2D(Point point)
			: this(point.X, point.Y)
		{
		}

		public double X { get; set; }

		public double Y { get; set; }

		public Point ToWindowsPoint() => new Point(X, Y);

		public Point ToPoint() => ToWindowsPoint();

		public static implicit operator Point(IdaComPoint2D point) => point.ToWindowsPoint();

		public static implicit operator IdaComPoint2D(Point point) => new IdaComPoint2D(point);
	}
}
