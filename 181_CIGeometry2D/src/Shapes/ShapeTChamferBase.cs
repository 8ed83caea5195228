using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A T with chamfers under its flange (Width wide, TopFlangeWidth thick) on each side of the
	/// wall (WallWidth thick), Height high in all, centred on the origin: the wall steps out by
	/// LowerOffset ChamferHeight below the flange, and from there the chamfer rises to the
	/// flange, ChamferWidth further out.
	/// </summary>
	public class ShapeTChamferBase : Region2D
	{
		public ShapeTChamferBase(double width, double height, double topFlangeWidth, double wallWidth, double chamferHeight, double lowerOffset, double chamferWidth)
		{
			Width = width;
			Height = height;
			TopFlangeWidth = topFlangeWidth;
			WallWidth = wallWidth;
			ChamferHeight = chamferHeight;
			LowerOffset = lowerOffset;
			ChamferWidth = chamferWidth;
			double b = width / 2, w = wallWidth / 2, yf = height - topFlangeWidth, yc = yf - chamferHeight, xc = w + lowerOffset;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-w, 0), new Point(w, 0), new Point(w, yc), new Point(xc, yc), new Point(xc + chamferWidth, yf), new Point(b, yf), new Point(b, height),
					new Point(-b, height), new Point(-b, yf), new Point(-xc - chamferWidth, yf), new Point(-xc, yc), new Point(-w, yc),
				},
				height);
		}

		public double Width { get; }

		public double Height { get; }

		/// <summary>Gets the thickness of the flange.</summary>
		public double TopFlangeWidth { get; }

		/// <summary>Gets the thickness of the wall (web).</summary>
		public double WallWidth { get; }

		public double ChamferHeight { get; }

		public double LowerOffset { get; }

		public double ChamferWidth { get; }
	}
}
