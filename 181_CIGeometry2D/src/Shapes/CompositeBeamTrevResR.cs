using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The beam of BeamShapeIrevDegen, H2 high; the slab on it reaches L left and R right of the axis and is Hc thick.
	/// </summary>
	public class CompositeBeamTrevResR : CompositeBeamBase
	{
		public CompositeBeamTrevResR()
		{
			SetDimensions(0.6, 0.2, 0.15, 0.1, 1.0, 0.2, 0.2, 0.5, 1.0, 1.0);
		}

		public double Bbf { get; private set; }

		public double Bw { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double H2 { get; private set; }

		public double Htfh { get; private set; }

		public double Hc { get; private set; }

		public double Btf { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double bw, double hbf, double hbfh, double h2, double htfh, double hc, double btf, double l, double r)
		{
			Bbf = bbf;
			Bw = bw;
			Hbf = hbf;
			Hbfh = hbfh;
			H2 = h2;
			Htfh = htfh;
			Hc = hc;
			Btf = btf;
			L = l;
			R = r;
			double top = H2 + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bw / 2, H2 - Htfh), new Point(Btf / 2, H2)), Slab(H2, L, R, Hc), top);
		}
	}
}
