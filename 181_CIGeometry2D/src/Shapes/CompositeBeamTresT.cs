using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite T: the beam H2 high, its web Bw thick widening in a chamfer Hf high to the top flange, Bwh wide and Htf thick; the slab
	/// on it Bc wide and Hc thick.
	/// </summary>
	public class CompositeBeamTresT : CompositeBeamBase
	{
		public CompositeBeamTresT()
		{
			SetDimensions(0.2, 0.6, 0.1, 0.8, 0.15, 1.5, 0.2);
		}

		/// <summary>The two parts as a section's components hold them, with their materials.</summary>
		public CompositeBeamTresT(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
			: base(beam, slab, beamMaterial, slabMaterial)
		{
		}

		public double Bw { get; private set; }

		public double Bwh { get; private set; }

		public double Hf { get; private set; }

		public double H2 { get; private set; }

		public double Htf { get; private set; }

		public double Bc { get; private set; }

		public double Hc { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double bwh, double hf, double h2, double htf, double bc, double hc)
		{
			Bw = bw;
			Bwh = bwh;
			Hf = hf;
			H2 = h2;
			Htf = htf;
			Bc = bc;
			Hc = hc;
			double top = H2 + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(Bw / 2, 0), new Point(Bw / 2, H2 - Htf - Hf), new Point(Bwh / 2, H2 - Htf), new Point(Bwh / 2, H2)), Slab(H2, Bc / 2, Bc / 2, Hc), top);
		}
	}
}
