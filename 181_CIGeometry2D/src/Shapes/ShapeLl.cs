using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The L of <see cref="ShapeL"/> mirrored: a leg Width wide and FlangeThickness thick along
	/// the bottom, and an upright leg WebThickness thick at its right end, Height high in all.
	/// </summary>
	public class ShapeLl : Region2D
	{
		public ShapeLl(double height, double width, double flangeThickness, double webThickness)
		{
			Height = height;
			Width = width;
			FlangeThickness = flangeThickness;
			WebThickness = webThickness;
			double b = width / 2;
			Outline = ShapeOutline.Polygon(new[] { new Point(-b, 0), new Point(b, 0), new Point(b, height), new Point(b - webThickness, height), new Point(b - webThickness, flangeThickness), new Point(-b, flangeThickness) }, height);
		}

		public double Height { get; }

		public double Width { get; }

		public double FlangeThickness { get; }

		public double WebThickness { get; }
	}
}
