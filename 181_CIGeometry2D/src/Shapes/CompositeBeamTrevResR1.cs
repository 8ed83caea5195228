using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The reversed T of BeamShapeTrevDegen, H2 high, with concrete cast on its flange beside the web, as wide as the flange, up to H3
	/// over the beam's top.
	/// </summary>
	public class CompositeBeamTrevResR1 : CompositeBeamBase
	{
		public CompositeBeamTrevResR1()
		{
			SetDimensions(0.8, 0.5, 0.3, 0.15, 0.1, 1.0, 0.2, 0.2);
		}

		public double Bbf { get; private set; }

		public double Bbfh { get; private set; }

		public double Bw { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double H2 { get; private set; }

		public double Bc2 { get; private set; }

		public double H3 { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double bbfh, double bw, double hbf, double hbfh, double h2, double bc2, double h3)
		{
			Bbf = bbf;
			Bbfh = bbfh;
			Bw = bw;
			Hbf = hbf;
			Hbfh = hbfh;
			H2 = h2;
			Bc2 = bc2;
			H3 = h3;
			double top = H2 + H3;
			SetParts(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bbfh / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bc2 / 2, H2)), new[] { new Point(-Bbf / 2, Hbf), new Point(-Bbfh / 2, Hbf), new Point(-Bw / 2, Hbf + Hbfh), new Point(-Bc2 / 2, H2), new Point(Bc2 / 2, H2), new Point(Bw / 2, Hbf + Hbfh), new Point(Bbfh / 2, Hbf), new Point(Bbf / 2, Hbf), new Point(Bbf / 2, top), new Point(-Bbf / 2, top) }, top);
		}
	}
}
