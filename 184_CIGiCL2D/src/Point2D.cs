using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A point of the plane given by its coordinates, a value like <see cref="Point"/> into which it converts.
	/// </summary>
	public struct Point2D
	{
		public Point2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public static explicit operator Point(Point2D point) => new Point(point.X, point.Y);

		public static explicit operator Point2D(Point point) => new Point2D(point.X, point.Y);

		/// <inheritdoc/>
		public override string ToString() => $"{X}; {Y}";
	}
}
