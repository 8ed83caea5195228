namespace CI.Geometry2D
{
	/// <summary>
	/// A point of the plane given by its coordinates.
	/// </summary>
	public class Point2D
	{
		public Point2D()
		{
		}

		public Point2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		/// <summary>The same point as WPF's <see cref="System.Windows.Point"/> (a polygon's vertex).</summary>
		public static implicit operator System.Windows.Point(Point2D point) => new System.Windows.Point(point.X, point.Y);
	}
}
