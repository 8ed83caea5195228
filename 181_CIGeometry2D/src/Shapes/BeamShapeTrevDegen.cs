using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A reversed T H high: the bottom flange Bbf wide and Hbf thick, then from Bbfh a chamfer Hbfh high to the web, Bw wide there and
	/// tapering to Bc2 at the top.
	/// </summary>
	public class BeamShapeTrevDegen : Region2D
	{
		public BeamShapeTrevDegen()
		{
			SetDimensions(0.8, 0.5, 0.3, 0.15, 0.1, 1.0, 0.2);
		}

		public double Bbf { get; private set; }

		public double Bbfh { get; private set; }

		public double Bw { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double H { get; private set; }

		public double Bc2 { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double bbfh, double bw, double hbf, double hbfh, double h, double bc2)
		{
			Bbf = bbf;
			Bbfh = bbfh;
			Bw = bw;
			Hbf = hbf;
			Hbfh = hbfh;
			H = h;
			Bc2 = bc2;
			Outline = ShapeOutline.Polygon(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bbfh / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bc2 / 2, H)), H);
		}
	}
}
