using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An L: a leg Width wide and FlangeThickness thick along the bottom, and an upright leg
	/// WebThickness thick at its left end, Height high in all, centred on the origin.
	/// </summary>
	public class ShapeL : Region2D
	{
		public ShapeL(bool build)
			: this(0.6, 0.4, 0.15, 0.15)
		{
		}

		public ShapeL(double height, double width, double flangeThickness, double webThickness)
		{
			SetDimensions(height, width, flangeThickness, webThickness);
		}

		/// <summary>Sets the dimensions (the height first) and rebuilds the outline.</summary>
		public void SetDimensions(double height, double width, double flangeThickness, double webThickness)
		{
			Height = height;
			Width = width;
			FlangeThickness = flangeThickness;
			WebThickness = webThickness;
			double b = width / 2;
			Outline = ShapeOutline.Polygon(new[] { new Point(-b, 0), new Point(b, 0), new Point(b, flangeThickness), new Point(-b + webThickness, flangeThickness), new Point(-b + webThickness, height), new Point(-b, height) }, height);
		}

		public double Height { get; private set; }

		public double Width { get; private set; }

		public double FlangeThickness { get; private set; }

		public double WebThickness { get; private set; }

		public double B => Width;

		public double H => Height;

		public double Th => FlangeThickness;

		public double Sh => WebThickness;
	}
}
