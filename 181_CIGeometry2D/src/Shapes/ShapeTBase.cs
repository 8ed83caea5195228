using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A T: the top flange (Width wide, TopFlangeWidth thick) on a wall (WallWidth thick), Height
	/// high in all, centred on the origin. Under the flange, on each side of the wall, a haunch
	/// runs TopFlangeHaunch out along the flange and WallHaunch down along the wall.
	/// </summary>
	public class ShapeTBase : Region2D
	{
		public ShapeTBase(bool build)
			: this(0.6, 0.6, 0.15, 0.2, 0.0, 0.0)
		{
		}

		public ShapeTBase(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch, double wallHaunch)
		{
			SetDimensions(width, height, topFlangeWidth, wallWidth, topFlangeHaunch, wallHaunch);
		}

		public double Width { get; private set; }

		public double Height { get; private set; }

		/// <summary>Gets the thickness of the top flange.</summary>
		public double TopFlangeWidth { get; private set; }

		/// <summary>Gets the thickness of the wall (web).</summary>
		public double WallWidth { get; private set; }

		public double TopFlangeHaunch { get; private set; }

		public double WallHaunch { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch, double wallHaunch)
		{
			Width = width;
			Height = height;
			TopFlangeWidth = topFlangeWidth;
			WallWidth = wallWidth;
			TopFlangeHaunch = topFlangeHaunch;
			WallHaunch = wallHaunch;
			Outline = ShapeOutline.Polygon(Corners(), height);
		}

		/// <summary>The corners of the upright T, counter-clockwise from the wall's bottom left, y from 0 up.</summary>
		protected IEnumerable<Point> Corners()
		{
			double b = Width / 2, h = Height, w = WallWidth / 2, yf = Height - TopFlangeWidth;
			return new[]
			{
				new Point(-w, 0), new Point(w, 0), new Point(w, yf - WallHaunch), new Point(w + TopFlangeHaunch, yf), new Point(b, yf), new Point(b, h),
				new Point(-b, h), new Point(-b, yf), new Point(-w - TopFlangeHaunch, yf), new Point(-w, yf - WallHaunch),
			};
		}
	}
}
