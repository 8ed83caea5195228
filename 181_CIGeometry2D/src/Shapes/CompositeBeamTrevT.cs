using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The reversed T of BeamShapeTrevChamferHaunchD, H2 high; the slab on it reaches L left and R right of the axis and is Hc thick, over a downstand Bn wide and Hn deep on the beam.
	/// </summary>
	public class CompositeBeamTrevT : CompositeBeamBase
	{
		public CompositeBeamTrevT()
		{
			SetDimensions(0.8, 0.6, 0.4, 0.15, 0.1, 0.1, 0.2, 1.0, 0.2, 0.05, 0.3, 1.0, 1.0);
		}

		public double Bbf { get; private set; }

		public double Bbfh { get; private set; }

		public double Bbfh2 { get; private set; }

		public double Hbf { get; private set; }

		public double Hbf2 { get; private set; }

		public double Hbf3 { get; private set; }

		public double Bw { get; private set; }

		public double H2 { get; private set; }

		public double Hc { get; private set; }

		public double Hn { get; private set; }

		public double Bn { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double bbfh, double bbfh2, double hbf, double hbf2, double hbf3, double bw, double h2, double hc, double hn, double bn, double l, double r)
		{
			Bbf = bbf;
			Bbfh = bbfh;
			Bbfh2 = bbfh2;
			Hbf = hbf;
			Hbf2 = hbf2;
			Hbf3 = hbf3;
			Bw = bw;
			H2 = h2;
			Hc = hc;
			Hn = hn;
			Bn = bn;
			L = l;
			R = r;
			double top = H2 + Hn + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bbfh / 2, Hbf + Hbf2), new Point(Bbfh2 / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, Hbf + Hbf2 + Hbf3), new Point(Bw / 2, H2)), Slab(H2, L, R, Hc, Bn, Hn), top);
		}
	}
}
