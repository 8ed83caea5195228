using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The reversed T of BeamShapeTrevChamferHaunchS, H2 high, with a slab on its web that reaches L left and R right of the axis, Hc thick
	/// at the web and Hc2 at both ends.
	/// </summary>
	public class CompositeBeamTrev : CompositeBeamBase
	{
		public CompositeBeamTrev()
		{
			SetDimensions(0.8, 0.15, 0.1, 0.1, 0.2, 0.4, 1.0, 0.25, 0.15, 1.0, 1.0);
		}

		public double Bbf { get; private set; }

		public double Hbf { get; private set; }

		public double Hbf2 { get; private set; }

		public double Hbf3 { get; private set; }

		public double Bw { get; private set; }

		public double Bbfh2 { get; private set; }

		public double H2 { get; private set; }

		public double Hc { get; private set; }

		public double Hc2 { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double hbf, double hbf2, double hbf3, double bw, double bbfh2, double h2, double hc, double hc2, double l, double r)
		{
			Bbf = bbf;
			Hbf = hbf;
			Hbf2 = hbf2;
			Hbf3 = hbf3;
			Bw = bw;
			Bbfh2 = bbfh2;
			H2 = h2;
			Hc = hc;
			Hc2 = hc2;
			L = l;
			R = r;
			double top = H2 + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bbfh2 / 2, Hbf + Hbf2), new Point(Bbfh2 / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, H2)), new[] { new Point(-Bw / 2, H2), new Point(Bw / 2, H2), new Point(R, top - Hc2), new Point(R, top), new Point(-L, top), new Point(-L, top - Hc2) }, top);
		}
	}
}
