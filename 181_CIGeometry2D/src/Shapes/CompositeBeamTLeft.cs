using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite edge beam: the beam Bw wide and H high with a ledge at its bottom reaching Bw2 left of it, H2 thick, its outer top edge
	/// chamfered Bw3; the slab, Hc thick, lies on the beam, reaches Bw4 past its right face and L left of the axis, with a downstand Bn2
	/// wide and Hn deep beside the beam's left face.
	/// </summary>
	public class CompositeBeamTLeft : CompositeBeamBase
	{
		public CompositeBeamTLeft()
		{
			SetDimensions(0.3, 0.8, 0.25, 0.25, 0.05, 0.0, 0.55, 0.2, 0.2, 1.0);
		}

		public double Bw { get; private set; }

		public double H { get; private set; }

		public double H2 { get; private set; }

		public double Bw2 { get; private set; }

		public double Bw3 { get; private set; }

		public double Bw4 { get; private set; }

		public double Hn { get; private set; }

		public double Hc { get; private set; }

		public double Bn2 { get; private set; }

		public double L { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double h, double h2, double bw2, double bw3, double bw4, double hn, double hc, double bn2, double l)
		{
			Bw = bw;
			H = h;
			H2 = h2;
			Bw2 = bw2;
			Bw3 = bw3;
			Bw4 = bw4;
			Hn = hn;
			Hc = hc;
			Bn2 = bn2;
			L = l;
			double x = -Bw / 2, top = H + Hc;
			SetParts(new[] { new Point(x - Bw2, 0), new Point(Bw / 2, 0), new Point(Bw / 2, H), new Point(x, H), new Point(x, H2), new Point(x - Bw2 + Bw3, H2), new Point(x - Bw2, H2 - Bw3) }, new[] { new Point(x, H), new Point(x, H - Hn), new Point(x - Bn2, H - Hn), new Point(x - Bn2, H), new Point(-L, H), new Point(-L, top), new Point((Bw / 2) + Bw4, top), new Point((Bw / 2) + Bw4, H) }, top);
		}
	}
}
