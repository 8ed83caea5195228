using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite rectangle: the beam B wide and H high; the slab reaches L left and R right of the axis and lies Hn above the beam on a bed as wide as the beam, with haunches Hn2 high, Bn2 across on the left and Bn3 on the right; the slab is
	/// Hc thick there, Hc2 at its left end and Hc3 at its right end.
	/// </summary>
	public class CompositeBeamRResT1 : CompositeBeamBase
	{
		public CompositeBeamRResT1()
		{
			SetDimensions(0.3, 0.6, 0.1, 0.1, 0.1, 0.25, 1.0, 0.1, 0.15, 0.15, 1.0);
		}

		public double B { get; private set; }

		public double H { get; private set; }

		public double Bn2 { get; private set; }

		public double Bn3 { get; private set; }

		public double Hn { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double Hn2 { get; private set; }

		public double Hc2 { get; private set; }

		public double Hc3 { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double b, double h, double bn2, double bn3, double hn, double hc, double l, double hn2, double hc2, double hc3, double r)
		{
			B = b;
			H = h;
			Bn2 = bn2;
			Bn3 = bn3;
			Hn = hn;
			Hc = hc;
			L = l;
			Hn2 = hn2;
			Hc2 = hc2;
			Hc3 = hc3;
			R = r;
			double y = H + Hn, top = y + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(B / 2, 0), new Point(B / 2, H)), new[] { new Point(-B / 2, H), new Point(B / 2, H), new Point(B / 2, y - Hn2), new Point((B / 2) + Bn3, y), new Point(R, top - Hc3), new Point(R, top), new Point(-L, top), new Point(-L, top - Hc2), new Point((-B / 2) - Bn2, y), new Point(-B / 2, y - Hn2) }, top);
		}
	}
}
