using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite I beam H2 high: the I beam: its bottom flange Bbf wide and Hbf thick at the edges, then a chamfer Hbfh high to the web (Bw thick); under the top flange (Btf wide, Htf thick) a chamfer Htfh high from the web that reaches Bwh out from the web; the slab on it reaches L left and R right of the axis and is Hc thick.
	/// </summary>
	public class CompositeBeamShapeChamf : CompositeBeamBase
	{
		public CompositeBeamShapeChamf()
		{
			SetDimensions(0.6, 0.15, 0.1, 0.2, 0.15, 1.2, 0.1, 0.15, 0.8, 0.2, 1.0, 1.0);
		}

		/// <summary>The two parts as a section's components hold them, with their materials.</summary>
		public CompositeBeamShapeChamf(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
			: base(beam, slab, beamMaterial, slabMaterial)
		{
		}

		public double Bbf { get; private set; }

		public double Hbf { get; private set; }

		public double Hbfh { get; private set; }

		public double Bw { get; private set; }

		public double Bwh { get; private set; }

		public double H2 { get; private set; }

		public double Htfh { get; private set; }

		public double Htf { get; private set; }

		public double Btf { get; private set; }

		public double Hc { get; private set; }

		public double L { get; private set; }

		public double R { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bbf, double hbf, double hbfh, double bw, double bwh, double h2, double htfh, double htf, double btf, double hc, double l, double r)
		{
			Bbf = bbf;
			Hbf = hbf;
			Hbfh = hbfh;
			Bw = bw;
			Bwh = bwh;
			H2 = h2;
			Htfh = htfh;
			Htf = htf;
			Btf = btf;
			Hc = hc;
			L = l;
			R = r;
			double top = H2 + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bbf / 2, 0), new Point(Bbf / 2, Hbf), new Point(Bw / 2, Hbf + Hbfh), new Point(Bw / 2, H2 - Htf - Htfh), new Point((Bw / 2) + Bwh, H2 - Htf), new Point(Btf / 2, H2 - Htf), new Point(Btf / 2, H2)), Slab(H2, L, R, Hc), top);
		}
	}
}
