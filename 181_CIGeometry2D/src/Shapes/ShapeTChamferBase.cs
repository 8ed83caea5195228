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
		public ShapeTChamferBase(bool build)
		{
			SetDimensions(0.6, 0.6, 0.15, 0.2, 0.1, 0.1, 0.1, 0.1);
		}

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

		public double Width { get; private set; }

		public double Height { get; private set; }

		/// <summary>Gets the thickness of the flange.</summary>
		public double TopFlangeWidth { get; private set; }

		/// <summary>Gets the thickness of the wall (web).</summary>
		public double WallWidth { get; private set; }

		public double ChamferHeight { get; private set; }

		public double LowerOffset { get; private set; }

		public double ChamferWidth { get; private set; }

		/// <summary>Gets how far the right haunch runs out along the flange.</summary>
		public double TopFlangeHaunch1 { get; private set; }

		/// <summary>Gets how far the left haunch runs out along the flange.</summary>
		public double TopFlangeHaunch2 { get; private set; }

		/// <summary>Gets how far the right haunch runs down the wall.</summary>
		public double WallHaunch1 { get; private set; }

		/// <summary>Gets how far the left haunch runs down the wall.</summary>
		public double WallHaunch2 { get; private set; }

		/// <summary>Sets the T with a haunch on each side of the wall (1 right, 2 left) and rebuilds the outline.</summary>
		public void SetDimensions(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch1, double topFlangeHaunch2, double wallHaunch1, double wallHaunch2)
		{
			Width = width;
			Height = height;
			TopFlangeWidth = topFlangeWidth;
			WallWidth = wallWidth;
			TopFlangeHaunch1 = topFlangeHaunch1;
			TopFlangeHaunch2 = topFlangeHaunch2;
			WallHaunch1 = wallHaunch1;
			WallHaunch2 = wallHaunch2;
			double b = width / 2, w = wallWidth / 2, yf = height - topFlangeWidth;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-w, 0), new Point(w, 0), new Point(w, yf - wallHaunch1), new Point(w + topFlangeHaunch1, yf), new Point(b, yf), new Point(b, height),
					new Point(-b, height), new Point(-b, yf), new Point(-w - topFlangeHaunch2, yf), new Point(-w, yf - wallHaunch2),
				},
				height);
		}
	}
}
