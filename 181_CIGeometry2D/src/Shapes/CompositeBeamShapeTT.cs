using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite TT: the beam H2 high, two webs Bs apart (axis to axis), each Bw thick at the bottom and Bwh where a chamfer Hf high
	/// widens it by Bwh2 on each side to the flange, B wide and Htf thick; the slab on it as wide and Hc thick.
	/// </summary>
	public class CompositeBeamShapeTT : CompositeBeamBase
	{
		public CompositeBeamShapeTT()
		{
			SetDimensions(0.15, 0.25, 0.1, 1.2, 0.1, 0.1, 0.8, 2.4, 0.1);
		}

		public double Bw { get; private set; }

		public double Bwh { get; private set; }

		public double Bwh2 { get; private set; }

		public double Bs { get; private set; }

		public double Hf { get; private set; }

		public double Htf { get; private set; }

		public double H2 { get; private set; }

		public double B { get; private set; }

		public double Hc { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double bwh, double bwh2, double bs, double hf, double htf, double h2, double b, double hc)
		{
			Bw = bw;
			Bwh = bwh;
			Bwh2 = bwh2;
			Bs = bs;
			Hf = hf;
			Htf = htf;
			H2 = h2;
			B = b;
			Hc = hc;
			double s = Bs / 2, yf = H2 - Htf, yh = yf - Hf, top = H2 + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(0, yf), new Point(s - (Bwh / 2) - Bwh2, yf), new Point(s - (Bwh / 2), yh), new Point(s - (Bw / 2), 0), new Point(s + (Bw / 2), 0), new Point(s + (Bwh / 2), yh), new Point(s + (Bwh / 2) + Bwh2, yf), new Point(B / 2, yf), new Point(B / 2, H2)), Slab(H2, B / 2, B / 2, Hc), top);
		}
	}
}
