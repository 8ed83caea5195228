using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An L: a leg Width wide and FlangeThickness thick along the bottom, and an upright leg
	/// WebThickness thick at its left end, Height high in all, centred on the origin.
	/// </summary>
	public class ShapeL : Region2D
	{
		public ShapeL(double height, double width, double flangeThickness, double webThickness)
		{
			Height = height;
			Width = width;
			FlangeThickness = flangeThickness;
			WebThickness = webThickness;
			double b = width / 2;
			Outline = ShapeOutline.Polygon(new[] { new Point(-b, 0), new Point(b, 0), new Point(b, flangeThickness), new Point(-b + webThickness, flangeThickness), new Point(-b + webThickness, height), new Point(-b, height) }, height);
		}

		public double Height { get; }

		public double Width { get; }

		public double FlangeThickness { get; }

		public double WebThickness { get; }
	}
}
