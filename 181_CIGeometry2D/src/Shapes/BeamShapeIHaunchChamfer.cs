using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An I beam H high: the I beam: its bottom flange Bbf wide and Hbf thick at the edges, then a chamfer Hbfh high to the web (Bw thick); under the top flange (Btf wide, Htf thick) a chamfer Htfh high from the web that reaches Bwh out from the web.
	/// </summary>
	public class BeamShapeIHaunchChamfer : Region2D
	{
		public BeamShapeIHaunchChamfer(bool build)
		{
			SetDimensions(0.6, 0.15, 0.1, 0.2, 1.2, 0.1, 0.15, 0.8, 0.15);
		}

		public double Bbf { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double Bw { get; private set; }

		public double H { get; private set; }

		public double Htfh { get; private set; }

		public double Htf { get; private set; }

		public double Btf { get; private set; }

		public double Bwh { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double hbf, double hbfh, double bw, double h, double htfh, double htf, double btf, double bwh)
		{
			Bbf = bbf;
			Hbf = hbf;
			Hbfh = hbfh;
			Bw = bw;
			H = h;
			Htfh = htfh;
			Htf = htf;
			Btf = btf;
			Bwh = bwh;
			Outline = ShapeOutline.Polygon(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bw / 2, H - Htf - Htfh), new Point((Bw / 2) + Bwh, H - Htf), new Point(Btf / 2, H - Htf), new Point(Btf / 2, H)), H);
		}
	}
}
