using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A trapezoid Height high, B1 wide at its top and B2 wide at its bottom, symmetric about
	/// x = 0 and centred on the origin.
	/// </summary>
	public class Trapezoid1 : Region2D
	{
		public Trapezoid1(bool build)
			: this(0.6, 0.4, 0.2)
		{
		}

		public Trapezoid1(double height, double b1, double b2)
		{
			SetDimensions(height, b1, b2);
		}

		/// <summary>Sets the height, the top width B1 and the bottom width B2, and rebuilds the outline.</summary>
		public void SetDimensions(double height, double b1, double b2)
		{
			Height = height;
			B1 = b1;
			B2 = b2;
			Outline = ShapeOutline.Polygon(new[] { new Point(-b2 / 2, 0), new Point(b2 / 2, 0), new Point(b1 / 2, height), new Point(-b1 / 2, height) }, height);
		}

		public double Height { get; private set; }

		public double B1 { get; private set; }

		public double B2 { get; private set; }

		public double H => Height;

		public double Bt => B1;

		public double Bb => B2;
	}
}
