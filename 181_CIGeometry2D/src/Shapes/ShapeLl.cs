using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The L of <see cref="ShapeL"/> mirrored: a leg Width wide and FlangeThickness thick along
	/// the bottom, and an upright leg WebThickness thick at its right end, Height high in all.
	/// </summary>
	public class ShapeLl : Region2D
	{
		public ShapeLl(bool build)
			: this(0.6, 0.4, 0.15, 0.15)
		{
		}

		public ShapeLl(double height, double width, double flangeThickness, double webThickness)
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
			Outline = ShapeOutline.Polygon(new[] { new Point(-b, 0), new Point(b, 0), new Point(b, height), new Point(b - webThickness, height), new Point(b - webThickness, flangeThickness), new Point(-b, flangeThickness) }, height);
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
