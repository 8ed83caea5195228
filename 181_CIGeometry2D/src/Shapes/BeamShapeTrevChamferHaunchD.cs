using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A reversed T H high: the bottom flange Bbf wide and Hbf thick at its edges, narrowing in two chamfers, Hbf2 high to Bbfh and then Hbf3
	/// high to Bbfh2, from where the web, Bw thick, rises.
	/// </summary>
	public class BeamShapeTrevChamferHaunchD : Region2D
	{
		public BeamShapeTrevChamferHaunchD(bool build)
		{
			SetDimensions(0.8, 0.6, 0.4, 0.15, 0.1, 0.1, 0.2, 1.0);
		}

		public double Bbf { get; private set; }

		public double Bbfh { get; private set; }

		public double Bbfh2 { get; private set; }

		public double Hbf { get; private set; }

		public double Hbf2 { get; private set; }

		public double Hbf3 { get; private set; }

		public double Bw { get; private set; }

		public double H { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double bbfh, double bbfh2, double hbf, double hbf2, double hbf3, double bw, double h)
		{
			Bbf = bbf;
			Bbfh = bbfh;
			Bbfh2 = bbfh2;
			Hbf = hbf;
			Hbf2 = hbf2;
			Hbf3 = hbf3;
			Bw = bw;
			H = h;
			Outline = ShapeOutline.Polygon(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bbfh / 2, Hbf + Hbf2), new Point(Bbfh2 / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, H)), H);
		}
	}
}
