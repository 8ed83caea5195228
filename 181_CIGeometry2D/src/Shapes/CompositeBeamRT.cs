using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite rectangle: the beam Bw wide and H2 high; the slab on it reaches L left and R right of the axis and is Hc thick, over a downstand Bn wide and Hn deep on the beam.
	/// </summary>
	public class CompositeBeamRT : CompositeBeamBase
	{
		public CompositeBeamRT()
		{
			SetDimensions(0.3, 0.6, 0.2, 1.0, 1.0, 0.3, 0.05);
		}

		public double Bw { get; private set; }

		public double H2 { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		public double Bn { get; private set; }

		public double Hn { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double h2, double hc, double l, double r, double bn, double hn)
		{
			Bw = bw;
			H2 = h2;
			Hc = hc;
			L = l;
			R = r;
			Bn = bn;
			Hn = hn;
			double top = H2 + Hn + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bw / 2, 0), new Point(Bw / 2, H2)), Slab(H2, L, R, Hc, Bn, Hn), top);
		}
	}
}
