using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite trapezoid: the beam Bb wide at the bottom, Bt at the top and H2 high; the slab on it reaches L left and R right of the axis and is Hc thick.
	/// </summary>
	public class CompositeBeamTrapezoid : CompositeBeamBase
	{
		public CompositeBeamTrapezoid()
		{
			SetDimensions(0.3, 0.5, 0.6, 0.2, 1.0, 1.0);
		}

		/// <summary>The two parts as a section's components hold them, with their materials.</summary>
		public CompositeBeamTrapezoid(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
			: base(beam, slab, beamMaterial, slabMaterial)
		{
		}

		public double Bb { get; private set; }

		public double Bt { get; private set; }

		public double H2 { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bb, double bt, double h2, double hc, double l, double r)
		{
			Bb = bb;
			Bt = bt;
			H2 = h2;
			Hc = hc;
			L = l;
			R = r;
			double top = H2 + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bb / 2, 0), new Point(Bt / 2, H2)), Slab(H2, L, R, Hc), top);
		}
	}
}
