using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A hollow rectangle, Width by Height and centred on the origin, whose walls have their own
	/// thicknesses: Tb at the bottom, Tt at the top, Tl on the left and Tr on the right.
	/// </summary>
	public class Rectangle2DHollow : Region2D
	{
		public Rectangle2DHollow(double width, double height, double tb, double tt, double tl, double tr)
		{
			Width = width;
			Height = height;
			Tb = tb;
			Tt = tt;
			Tl = tl;
			Tr = tr;
			double x = width / 2, y = height / 2;
			Outline = ShapeOutline.Polygon(new Point(-x, -y), new Point(x, -y), new Point(x, y), new Point(-x, y));
			AddOpening(ShapeOutline.Polygon(new Point(-x + tl, -y + tb), new Point(x - tr, -y + tb), new Point(x - tr, y - tt), new Point(-x + tl, y - tt)));
		}

		public double Width { get; }

		public double Height { get; }

		public double Tb { get; }

		public double Tt { get; }

		public double Tl { get; }

		public double Tr { get; }
	}
}
