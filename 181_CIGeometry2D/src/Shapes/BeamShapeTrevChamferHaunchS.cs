using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A reversed T H high: the bottom flange Bbf wide and Hbf thick at its edges, narrowing in a chamfer Hbf2 high to Bbfh2, which rises
	/// Hbf3 more before the web, Bw thick, begins.
	/// </summary>
	public class BeamShapeTrevChamferHaunchS : Region2D
	{
		public BeamShapeTrevChamferHaunchS(bool build)
		{
			SetDimensions(0.8, 0.15, 0.1, 0.1, 0.2, 0.4, 1.0);
		}

		public double Bbf { get; private set; }

		public double Hbf { get; private set; }

		public double Hbf2 { get; private set; }

		public double Hbf3 { get; private set; }

		public double Bw { get; private set; }

		public double Bbfh2 { get; private set; }

		public double H { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double hbf, double hbf2, double hbf3, double bw, double bbfh2, double h)
		{
			Bbf = bbf;
			Hbf = hbf;
			Hbf2 = hbf2;
			Hbf3 = hbf3;
			Bw = bw;
			Bbfh2 = bbfh2;
			H = h;
			Outline = ShapeOutline.Polygon(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bbfh2 / 2, Hbf + Hbf2), new Point(Bbfh2 / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, H)), H);
		}
	}
}
