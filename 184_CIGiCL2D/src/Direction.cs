using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A direction of the plane: the unit vector from one point towards another, or of the given components.
	/// </summary>
	public struct Direction
	{
		public Direction(double x, double y)
		{
			double length = System.Math.Sqrt((x * x) + (y * y));
			X = length > 0.0 ? x / length : 0.0;
			Y = length > 0.0 ? y / length : 0.0;
		}

		public Direction(Point from, Point to)
			: this(to.X - from.X, to.Y - from.Y)
		{
		}

		public double X { get; }

		public double Y { get; }

		public Vector ToVector() => new Vector(X, Y);

		/// <summary>The vector of the given length in this direction.</summary>
		public static Vector operator *(Direction direction, double length) => new Vector(direction.X * length, direction.Y * length);
	}
}
