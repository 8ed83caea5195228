using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A U open at its top: a base B wide and Tb thick, and two walls (Tl thick on the left, Tr on
	/// the right) at its ends, H high in all, centred on the origin.
	/// </summary>
	public class ShapeU : Region2D
	{
		public ShapeU(bool build)
			: this(0.6, 0.6, 0.15, 0.15, 0.15)
		{
		}

		public ShapeU(double width, double height, double bottomThickness, double leftThickness, double rightThickness)
		{
			SetDimensions(height, width, bottomThickness, leftThickness, rightThickness);
		}

		/// <summary>Sets the dimensions (the height first) and rebuilds the outline.</summary>
		public void SetDimensions(double height, double width, double bottomThickness, double leftThickness, double rightThickness)
		{
			B = width;
			H = height;
			Tb = bottomThickness;
			Tl = leftThickness;
			Tr = rightThickness;
			double b = width / 2;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-b, 0), new Point(b, 0), new Point(b, height), new Point(b - rightThickness, height), new Point(b - rightThickness, bottomThickness),
					new Point(-b + leftThickness, bottomThickness), new Point(-b + leftThickness, height), new Point(-b, height),
				},
				height);
		}

		public double B { get; private set; }

		public double H { get; private set; }

		public double Tb { get; private set; }

		public double Tl { get; private set; }

		public double Tr { get; private set; }
	}
}
