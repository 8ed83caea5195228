using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite edge beam: the beam Bw wide and H high; the slab, Hc thick, lies on the beam from its left face Bw2 across and reaches L
	/// left of the axis, with a downstand Bn2 wide and Hn deep beside the beam's left face.
	/// </summary>
	public class CompositeBeamLLeft : CompositeBeamBase
	{
		public CompositeBeamLLeft()
		{
			SetDimensions(0.3, 0.6, 0.2, 1.0, 0.2, 0.2, 0.2);
		}

		public double Bw { get; private set; }

		public double H { get; private set; }

		public double Bw2 { get; private set; }

		public double L { get; private set; }

		public double Bn2 { get; private set; }

		public double Hn { get; private set; }

		public double Hc { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double h, double bw2, double l, double bn2, double hn, double hc)
		{
			Bw = bw;
			H = h;
			Bw2 = bw2;
			L = l;
			Bn2 = bn2;
			Hn = hn;
			Hc = hc;
			double x = -Bw / 2, top = H + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bw / 2, 0), new Point(Bw / 2, H)), new[] { new Point(x, H), new Point(x, H - Hn), new Point(x - Bn2, H - Hn), new Point(x - Bn2, H), new Point(-L, H), new Point(-L, top), new Point(x + Bw2, top), new Point(x + Bw2, H) }, top);
		}
	}
}
