using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A slab on a rib: the rib Bn wide and Hn high, with 45 degree haunches Hn2 (left) and Hn3 (right) high where it meets the slab; the slab
	/// reaches L left and R right of the axis, Hc thick at the rib, its underside rising to a thickness of Hc2 at both ends.
	/// </summary>
	public class BeamShapeZDegen : Region2D
	{
		public BeamShapeZDegen()
		{
			SetDimensions(0.3, 0.6, 0.25, 1.0, 0.1, 0.1, 0.15, 1.0);
		}

		public double Bn { get; private set; }

		public double Hn { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double Hn2 { get; private set; }

		public double Hn3 { get; private set; }

		public double Hc2 { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bn, double hn, double hc, double l, double hn2, double hn3, double hc2, double r)
		{
			Bn = bn;
			Hn = hn;
			Hc = hc;
			L = l;
			Hn2 = hn2;
			Hn3 = hn3;
			Hc2 = hc2;
			R = r;
			double top = Hn + Hc;
			Outline = ShapeOutline.Polygon(new[] { new Point(-Bn / 2, 0), new Point(Bn / 2, 0), new Point(Bn / 2, Hn - Hn3), new Point((Bn / 2) + Hn3, Hn), new Point(R, top - Hc2), new Point(R, top), new Point(-L, top), new Point(-L, top - Hc2), new Point((-Bn / 2) - Hn2, Hn), new Point(-Bn / 2, Hn - Hn2) }, top);
		}
	}
}
