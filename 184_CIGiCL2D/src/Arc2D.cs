using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A circular arc of the plane from its begin point through its middle point to its end point:
	/// the circle it lies on, and the way it turns.
	/// </summary>
	public class Arc2D : Circle2D
	{
		public Arc2D(Point begin, Point middle, Point end)
			: base(CentreOf(begin, middle, end), 0)
		{
			Begin = begin;
			Middle = middle;
			End = end;
			Radius = (begin - Center).Length;
			Clockwise = Vector.CrossProduct(middle - begin, end - middle) < 0.0;
		}

		public Point Begin { get; }

		public Point Middle { get; }

		public Point End { get; }

		/// <summary>Gets whether the arc turns clockwise (X to the right, Y up) from its begin to its end.</summary>
		public bool Clockwise { get; }

		/// <summary>
		/// Gets whether a point of the arc's circle lies on the arc (between begin and end, on the side of the middle point).
		/// </summary>
		public bool IsOnArc(Point pointOnCircle)
		{
			double side = Vector.CrossProduct(End - Begin, Middle - Begin);
			double sidePoint = Vector.CrossProduct(End - Begin, pointOnCircle - Begin);
			return side * sidePoint >= 0.0;
		}

		private static Point CentreOf(Point a, Point b, Point c)
		{
			double d = 2.0 * ((a.X * (b.Y - c.Y)) + (b.X * (c.Y - a.Y)) + (c.X * (a.Y - b.Y)));
			if (System.Math.Abs(d) < 1e-12)
			{
				// Three points on a line: no circle passes them; the middle point stands for the centre.
				return b;
			}

			return new CI.Geometry2D.CircularArcSegment2D(c, b).GetCentre(ref a);
		}
	}
}
