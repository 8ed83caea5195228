using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An I: a top flange and a bottom flange of their own widths and thicknesses on a web,
	/// Height high in all, centred on the origin; a 45 degree haunch TopHaunch (BottomHaunch)
	/// high joins the web to the top (bottom) flange on each side.
	/// </summary>
	public class ShapeIBase : Region2D
	{
		public ShapeIBase(bool build)
			: this(0.4, 0.4, 0.8, 0.15, 0.15, 0.15, 0.0, 0.0)
		{
		}

		public ShapeIBase(double topFlangeWidth, double bottomFlangeWidth, double height, double topFlangeThickness, double bottomFlangeThickness, double webThickness, double topHaunch, double bottomHaunch)
		{
			SetDimensions(topFlangeWidth, bottomFlangeWidth, height, topFlangeThickness, bottomFlangeThickness, webThickness, topHaunch, bottomHaunch);
		}

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double topFlangeWidth, double bottomFlangeWidth, double height, double topFlangeThickness, double bottomFlangeThickness, double webThickness, double topHaunch, double bottomHaunch)
		{
			TopFlangeWidth = topFlangeWidth;
			BottomFlangeWidth = bottomFlangeWidth;
			Height = height;
			TopFlangeThickness = topFlangeThickness;
			BottomFlangeThickness = bottomFlangeThickness;
			WebThickness = webThickness;
			TopHaunch = topHaunch;
			BottomHaunch = bottomHaunch;
			double bt = topFlangeWidth / 2, bb = bottomFlangeWidth / 2, w = webThickness / 2, yb = bottomFlangeThickness, yt = height - topFlangeThickness;
			Outline = ShapeOutline.Polygon(
				new[]
				{
					new Point(-bb, 0), new Point(bb, 0), new Point(bb, yb), new Point(w + bottomHaunch, yb), new Point(w, yb + bottomHaunch), new Point(w, yt - topHaunch), new Point(w + topHaunch, yt),
					new Point(bt, yt), new Point(bt, height), new Point(-bt, height), new Point(-bt, yt), new Point(-w - topHaunch, yt), new Point(-w, yt - topHaunch), new Point(-w, yb + bottomHaunch),
					new Point(-w - bottomHaunch, yb), new Point(-bb, yb),
				},
				height);
		}

		public double TopFlangeWidth { get; private set; }

		public double BottomFlangeWidth { get; private set; }

		public double Height { get; private set; }

		public double TopFlangeThickness { get; private set; }

		public double BottomFlangeThickness { get; private set; }

		public double WebThickness { get; private set; }

		public double TopHaunch { get; private set; }

		public double BottomHaunch { get; private set; }

		public double Bh => TopFlangeWidth;

		public double Bs => BottomFlangeWidth;

		public double H => Height;

		public double Th => TopFlangeThickness;

		public double Ts => BottomFlangeThickness;

		public double Tw => WebThickness;

		public double Tfh => TopHaunch;

		public double Bfh => BottomHaunch;
	}
}
