using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A U open at its top: a base Width wide and BottomThickness thick, and two walls of their own
	/// thicknesses at its ends, Height high in all, centred on the origin.
	/// </summary>
	public class ShapeU : Region2D
	{
		public ShapeU(double width, double height, double bottomThickness, double leftThickness, double rightThickness)
		{
			Width = width;
			Height = height;
			BottomThickness = bottomThickness;
			LeftThickness = leftThickness;
			RightThickness = rightThickness;
			double b = width / 2;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-b, 0), new Point(b, 0), new Point(b, height), new Point(b - rightThickness, height), new Point(b - rightThickness, bottomThickness),
					new Point(-b + leftThickness, bottomThickness), new Point(-b + leftThickness, height), new Point(-b, height),
				},
				height);
		}

		public double Width { get; }

		public double Height { get; }

		public double BottomThickness { get; }

		public double LeftThickness { get; }

		public double RightThickness { get; }
	}
}
