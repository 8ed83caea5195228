using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A point of the plane that converts to and from the WPF point; equal to another at the same
	/// coordinates.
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

		/// <summary>The WPF point (<see cref="ToWindowsPoint"/>) under the calculator's name.</summary>
		public Point ToCI() => ToWindowsPoint();

		/// <summary>
		/// Two points are equal where their coordinates are: the calculator finds a point among
		/// others by its place (a polyline's vertices, a path's ends).
		/// </summary>
		public bool Equals(IdaComPoint2D other) => other != null && X == other.X && Y == other.Y;

		public override bool Equals(object obj) => Equals(obj as IdaComPoint2D);

		public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);

		/// <summary>Gets the point itself, for a caller that takes an optional point (<c>IdaComPoint2D?</c>) and reads its value.</summary>
		public IdaComPoint2D Value => this;

		/// <summary>Gives the direction turned by a right angle (counter-clockwise): the normal of a direction.</summary>
		public static IdaComPoint2D operator !(IdaComPoint2D direction) => new IdaComPoint2D(-direction.Y, direction.X);

		public static implicit operator Point(IdaComPoint2D point) => point.ToWindowsPoint();

		public static implicit operator IdaComPoint2D(Point point) => new IdaComPoint2D(point);
	}
}
