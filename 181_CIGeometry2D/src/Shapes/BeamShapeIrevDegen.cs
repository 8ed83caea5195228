using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A beam H high with a bottom flange (Bbf wide, Hbf thick at the edges, then a chamfer Hbfh high to the web Bw thick) and a top that widens
	/// from the web over Htfh to Btf at the top.
	/// </summary>
	public class BeamShapeIrevDegen : Region2D
	{
		public BeamShapeIrevDegen()
		{
			SetDimensions(0.6, 0.2, 0.15, 0.1, 1.0, 0.2, 0.5);
		}

		public double Bbf { get; private set; }

		public double Bw { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double H { get; private set; }

		public double Htfh { get; private set; }

		public double Btf { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double bw, double hbf, double hbfh, double h, double htfh, double btf)
		{
			Bbf = bbf;
			Bw = bw;
			Hbf = hbf;
			Hbfh = hbfh;
			H = h;
			Htfh = htfh;
			Btf = btf;
			Outline = ShapeOutline.Polygon(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bw / 2, H - Htfh), new Point(Btf / 2, H)), H);
		}
	}
}
