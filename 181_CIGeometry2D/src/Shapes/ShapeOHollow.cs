using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A ring: a circle of the radius, centred on the origin, with a round opening that leaves a
	/// wall of the thickness.
	/// </summary>
	public class ShapeOHollow : Region2D
	{
		public ShapeOHollow(double radius, double thickness)
		{
			Radius = radius;
			Thickness = thickness;
			Outline = ShapeOutline.Circle(new Point(0, 0), radius);
			AddOpening(ShapeOutline.Circle(new Point(0, 0), radius - thickness));
		}

		public double Radius { get; }

		public double Thickness { get; }
	}
}
