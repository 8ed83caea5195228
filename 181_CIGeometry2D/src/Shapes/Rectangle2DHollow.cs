using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A hollow rectangle, Width by Height and centred on the origin, whose walls have their own
	/// thicknesses: Tb at the bottom, Tt at the top, Tl on the left and Tr on the right.
	/// </summary>
	public class Rectangle2DHollow : Region2D
	{
		public Rectangle2DHollow(bool build)
			: this(0.6, 0.6, 0.15, 0.15, 0.15, 0.15)
		{
		}

		public Rectangle2DHollow(double width, double height, double tb, double tt, double tl, double tr)
		{
			SetDimensions(width, height, tb, tt, tl, tr);
		}

		/// <summary>Sets the dimensions and rebuilds the outline and its opening.</summary>
		public void SetDimensions(double width, double height, double tb, double tt, double tl, double tr)
		{
			Width = width;
			Height = height;
			Tb = tb;
			Tt = tt;
			Tl = tl;
			Tr = tr;
			double x = width / 2, y = height / 2;
			Outline = ShapeOutline.Polygon(new Point(-x, -y), new Point(x, -y), new Point(x, y), new Point(-x, y));
			Openings.Clear();
			AddOpening(ShapeOutline.Polygon(new Point(-x + tl, -y + tb), new Point(x - tr, -y + tb), new Point(x - tr, y - tt), new Point(-x + tl, y - tt)));
		}

		public double Width { get; private set; }

		public double Height { get; private set; }

		public double Tb { get; private set; }

		public double Tt { get; private set; }

		public double Tl { get; private set; }

		public double Tr { get; private set; }

		public double B => Width;

		public double H => Height;
	}
}
