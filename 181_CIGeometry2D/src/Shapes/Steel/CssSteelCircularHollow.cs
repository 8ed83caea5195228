using System.Windows;

namespace CI.Geometry2D.Shapes.Steel
{
	/// <summary>
	/// The region of a circular hollow steel section: the outer circle of the radius round the
	/// origin, and the inner circle, the wall's thickness inside it, as its opening.
	/// </summary>
	public class CssSteelCircularHollow : Region2D
	{
		public CssSteelCircularHollow(double radius, double thickness)
		{
			Radius = radius;
			Thickness = thickness;
			Outline = Circle(radius);
			AddOpening(Circle(radius - thickness));
		}

		public double Radius { get; }

		public double Thickness { get; }

		// Two half arcs through the top and the bottom of the circle.
		private static PolyLine2D Circle(double r)
		{
			var circle = new PolyLine2D { StartPoint = new Point(r, 0.0) };
			circle.Segments.Add(new CircularArcSegment2D(new Point(-r, 0.0), new Point(0.0, r)));
			circle.Segments.Add(new CircularArcSegment2D(new Point(r, 0.0), new Point(0.0, -r)));
			return circle;
		}
	}
}
