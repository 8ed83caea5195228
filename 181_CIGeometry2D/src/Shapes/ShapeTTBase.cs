using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A double T: a flange (Width wide, TopFlangeWidth thick) on two walls, Height high in all,
	/// centred on the origin. The walls stand WallSpace apart (clear) and are WallWidth thick at
	/// their foot; over the upper WallHeight (below the flange) each wall is wider by Overhang on
	/// both faces, sloping back to its foot below.
	/// </summary>
	public class ShapeTTBase : Region2D
	{
		public ShapeTTBase(bool build)
		{
			SetDimensions(1.2, 0.6, 0.15, 0.15, 0.0, 0.0, 0.0, 0.6);
		}

		public ShapeTTBase(double width, double height, double topFlangeWidth, double wallWidth, double wallSpace, double wallHeight, double overhang)
		{
			Width = width;
			Height = height;
			TopFlangeWidth = topFlangeWidth;
			WallWidth = wallWidth;
			WallSpace = wallSpace;
			WallHeight = wallHeight;
			Overhang = overhang;
			double b = width / 2, yf = height - topFlangeWidth, yw = yf - wallHeight, xi = (wallSpace / 2) + overhang, xo = xi + wallWidth;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-xo, 0), new Point(-xi, 0), new Point(-xi + overhang, yw), new Point(-xi + overhang, yf), new Point(xi - overhang, yf), new Point(xi - overhang, yw),
					new Point(xi, 0), new Point(xo, 0), new Point(xo + overhang, yw), new Point(xo + overhang, yf), new Point(b, yf), new Point(b, height),
					new Point(-b, height), new Point(-b, yf), new Point(-xo - overhang, yf), new Point(-xo - overhang, yw),
				},
				height);
		}

		public double Width { get; private set; }

		public double Height { get; private set; }

		/// <summary>Gets the thickness of the flange.</summary>
		public double TopFlangeWidth { get; private set; }

		/// <summary>Gets the thickness of each wall at its foot.</summary>
		public double WallWidth { get; private set; }

		/// <summary>Gets the clear distance between the walls' upper parts.</summary>
		public double WallSpace { get; private set; }

		public double WallHeight { get; private set; }

		public double Overhang { get; private set; }

		/// <summary>Gets how far the haunches under the flange run out along it from each wall.</summary>
		public double TopFlangeHaunch { get; private set; }

		/// <summary>Gets how far the haunches run down each wall's outer face.</summary>
		public double WallHaunch1 { get; private set; }

		/// <summary>Gets how far the haunches run down each wall's inner face.</summary>
		public double WallHaunch2 { get; private set; }

		/// <summary>Sets a double T of two upright walls WallSpace apart (clear) with haunches under the flange, and rebuilds the outline.</summary>
		public void SetDimensions(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch, double wallHaunch1, double wallHaunch2, double wallSpace)
		{
			Width = width;
			Height = height;
			TopFlangeWidth = topFlangeWidth;
			WallWidth = wallWidth;
			TopFlangeHaunch = topFlangeHaunch;
			WallHaunch1 = wallHaunch1;
			WallHaunch2 = wallHaunch2;
			WallSpace = wallSpace;
			WallHeight = height - topFlangeWidth;
			Overhang = 0.0;
			double b = width / 2, yf = height - topFlangeWidth, xi = wallSpace / 2, xo = xi + wallWidth, h = topFlangeHaunch;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-xo, 0), new Point(-xi, 0), new Point(-xi, yf - wallHaunch2), new Point(-xi + h, yf), new Point(xi - h, yf), new Point(xi, yf - wallHaunch2),
					new Point(xi, 0), new Point(xo, 0), new Point(xo, yf - wallHaunch1), new Point(xo + h, yf), new Point(b, yf), new Point(b, height),
					new Point(-b, height), new Point(-b, yf), new Point(-xo - h, yf), new Point(-xo, yf - wallHaunch1),
				},
				height);
		}
	}
}
