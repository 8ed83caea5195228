using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite rectangle: the beam B wide and H high; the slab reaches L left and R right of the axis and lies Hn above the beam on a bed as wide as the beam, with haunches Bn2 across and Hn2 high on the left, Bn3 and Hn3 on the right;
	/// the slab is Hc thick there and Hc2 at both ends.
	/// </summary>
	public class CompositeBeamRResT : CompositeBeamBase
	{
		public CompositeBeamRResT()
		{
			SetDimensions(0.6, 0.3, 0.1, 0.1, 0.1, 0.25, 1.0, 0.1, 0.1, 0.15, 1.0);
		}

		public double H { get; private set; }

		public double B { get; private set; }

		public double Bn2 { get; private set; }

		public double Bn3 { get; private set; }

		public double Hn { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double Hn2 { get; private set; }

		public double Hn3 { get; private set; }

		public double Hc2 { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double h, double b, double bn2, double bn3, double hn, double hc, double l, double hn2, double hn3, double hc2, double r)
		{
			H = h;
			B = b;
			Bn2 = bn2;
			Bn3 = bn3;
			Hn = hn;
			Hc = hc;
			L = l;
			Hn2 = hn2;
			Hn3 = hn3;
			Hc2 = hc2;
			R = r;
			double y = H + Hn, top = y + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(B / 2, 0), new Point(B / 2, H)), new[] { new Point(-B / 2, H), new Point(B / 2, H), new Point(B / 2, y - Hn3), new Point((B / 2) + Bn3, y), new Point(R, top - Hc2), new Point(R, top), new Point(-L, top), new Point(-L, top - Hc2), new Point((-B / 2) - Bn2, y), new Point(-B / 2, y - Hn2) }, top);
		}
	}
}
