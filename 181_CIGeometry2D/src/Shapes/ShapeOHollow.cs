using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A ring: a circle of the radius, centred on the origin, with a round opening that leaves a
	/// wall of the thickness.
	/// </summary>
	public class ShapeOHollow : Region2D
	{
		public ShapeOHollow(bool build)
			: this(0.3, 0.1)
		{
		}

		public ShapeOHollow(double radius, double thickness)
		{
			SetDimensions(radius, thickness);
		}

		public double Radius { get; private set; }

		public double Thickness { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline and the opening.</summary>
		public void SetDimensions(double radius, double thickness)
		{
			Radius = radius;
			Thickness = thickness;
			Outline = ShapeOutline.Circle(new Point(0, 0), radius);
			Openings.Clear();
			AddOpening(ShapeOutline.Circle(new Point(0, 0), radius - thickness));
		}
	}
}
