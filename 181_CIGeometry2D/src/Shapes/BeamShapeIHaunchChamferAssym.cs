using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An I beam H high whose top flange reaches Btfl left and Btfr right of the axis: the I beam: its bottom flange Bbf wide and Hbf thick at the edges, then a chamfer Hbfh high to the web (Bw thick); under the top flange (Btf wide, Htf thick) a chamfer Htfh high from the web that reaches Bwh out from the web.
	/// </summary>
	public class BeamShapeIHaunchChamferAssym : Region2D
	{
		public BeamShapeIHaunchChamferAssym(bool build)
		{
			SetDimensions(0.6, 0.15, 0.1, 0.2, 0.15, 1.2, 0.1, 0.15, 0.5, 0.3);
		}

		public double Bbf { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double Bw { get; private set; }

		public double Bwh { get; private set; }

		public double H { get; private set; }

		public double Htfh { get; private set; }

		public double Htf { get; private set; }

		public double Btfl { get; private set; }

		public double Btfr { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double hbf, double hbfh, double bw, double bwh, double h, double htfh, double htf, double btfl, double btfr)
		{
			Bbf = bbf;
			Hbf = hbf;
			Hbfh = hbfh;
			Bw = bw;
			Bwh = bwh;
			H = h;
			Htfh = htfh;
			Htf = htf;
			Btfl = btfl;
			Btfr = btfr;
			Outline = ShapeOutline.Polygon(new[] { new Point(-Bbf / 2, 0), new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bw / 2, H - Htf - Htfh), new Point((Bw / 2) + Bwh, H - Htf), new Point(Btfr, H - Htf), new Point(Btfr, H), new Point(-Btfl, H), new Point(-Btfl, H - Htf), new Point((-Bw / 2) - Bwh, H - Htf), new Point(-Bw / 2, H - Htf - Htfh), new Point(-Bw / 2, Hbf + Hbfh), new Point(-Bbf / 2, Hbf) }, H);
		}
	}
}
