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

		public double Width { get; }

		public double Height { get; }

		/// <summary>Gets the thickness of the flange.</summary>
		public double TopFlangeWidth { get; }

		/// <summary>Gets the thickness of each wall at its foot.</summary>
		public double WallWidth { get; }

		/// <summary>Gets the clear distance between the walls' upper parts.</summary>
		public double WallSpace { get; }

		public double WallHeight { get; }

		public double Overhang { get; }
	}
}
