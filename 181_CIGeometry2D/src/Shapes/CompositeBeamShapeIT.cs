using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// The composite beam of CompositeBeamShapeChamf whose slab lies over a downstand Bn wide and Hn deep on the beam.
	/// </summary>
	public class CompositeBeamShapeIT : CompositeBeamBase
	{
		public CompositeBeamShapeIT()
		{
			SetDimensions(0.6, 0.15, 0.1, 0.2, 1.2, 0.1, 0.15, 0.8, 0.15, 0.2, 1.0, 1.0, 0.05, 0.6);
		}

		/// <summary>The two parts as a section's components hold them, with their materials.</summary>
		public CompositeBeamShapeIT(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
			: base(beam, slab, beamMaterial, slabMaterial)
		{
		}

		public double Bbf { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double Bw { get; private set; }

		public double H2 { get; private set; }

		public double Htfh { get; private set; }

		public double Htf { get; private set; }

		public double Btf { get; private set; }

		public double Bwh { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		public double Hn { get; private set; }

		public double Bn { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double hbf, double hbfh, double bw, double h2, double htfh, double htf, double btf, double bwh, double hc, double l, double r, double hn, double bn)
		{
			Bbf = bbf;
			Hbf = hbf;
			Hbfh = hbfh;
			Bw = bw;
			H2 = h2;
			Htfh = htfh;
			Htf = htf;
			Btf = btf;
			Bwh = bwh;
			Hc = hc;
			L = l;
			R = r;
			Hn = hn;
			Bn = bn;
			double top = H2 + Hn + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bw / 2, H2 - Htf - Htfh), new Point((Bw / 2) + Bwh, H2 - Htf), new Point(Btf / 2, H2 - Htf), new Point(Btf / 2, H2)), Slab(H2, L, R, Hc, Bn, Hn), top);
		}
	}
}
