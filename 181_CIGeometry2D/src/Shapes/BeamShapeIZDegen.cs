using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A slab on a rib: the rib Bn wide and Hn high, widened to Bn3 over its lowest Hn2; the slab reaches L left and R right of the axis,
	/// Hc thick at the rib, its underside rising to a thickness of Hc2 at the left end and Hc3 at the right end.
	/// </summary>
	public class BeamShapeIZDegen : Region2D
	{
		public BeamShapeIZDegen()
		{
			SetDimensions(0.3, 0.5, 0.6, 0.25, 1.0, 0.15, 0.15, 0.15, 1.0);
		}

		public double Bn { get; private set; }

		public double Bn3 { get; private set; }

		public double Hn { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double Hn2 { get; private set; }

		public double Hc2 { get; private set; }

		public double Hc3 { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bn, double bn3, double hn, double hc, double l, double hn2, double hc2, double hc3, double r)
		{
			Bn = bn;
			Bn3 = bn3;
			Hn = hn;
			Hc = hc;
			L = l;
			Hn2 = hn2;
			Hc2 = hc2;
			Hc3 = hc3;
			R = r;
			double top = Hn + Hc;
			Outline = ShapeOutline.Polygon(new[] { new Point(-Bn3 / 2, 0), new Point(Bn3 / 2, 0), new Point(Bn3 / 2, Hn2), new Point(Bn / 2, Hn2), new Point(Bn / 2, Hn), new Point(R, top - Hc3), new Point(R, top), new Point(-L, top), new Point(-L, top - Hc2), new Point(-Bn / 2, Hn), new Point(-Bn / 2, Hn2), new Point(-Bn3 / 2, Hn2) }, top);
		}
	}
}
