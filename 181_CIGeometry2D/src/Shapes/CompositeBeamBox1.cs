using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// The box girder of BeamShapeBox1 with a slab H3 thick cast over its whole top.
	/// </summary>
	public class CompositeBeamBox1 : CompositeBeamBase
	{
		public CompositeBeamBox1()
		{
			SetDimensions(1.5, 2.0, 0.3, 1.5, 0.3, 0.2, 0.2, 0.35, 1.0, 0.2, 0.2, 0.2);
		}

		/// <summary>The two parts as a section's components hold them, with their materials.</summary>
		public CompositeBeamBox1(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
			: base(beam, slab, beamMaterial, slabMaterial)
		{
		}

		public double Bw { get; private set; }

		public double Bw2 { get; private set; }

		public double Bw3 { get; private set; }

		public double H2 { get; private set; }

		public double Htf { get; private set; }

		public double Htf2 { get; private set; }

		public double Hf { get; private set; }

		public double Hf2 { get; private set; }

		public double C { get; private set; }

		public double C2 { get; private set; }

		public double O { get; private set; }

		public double H3 { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double bw2, double bw3, double h2, double htf, double htf2, double hf, double hf2, double c, double c2, double o, double h3)
		{
			Bw = bw;
			Bw2 = bw2;
			Bw3 = bw3;
			H2 = h2;
			Htf = htf;
			Htf2 = htf2;
			Hf = hf;
			Hf2 = hf2;
			C = c;
			C2 = c2;
			O = o;
			H3 = h3;
			double top = H2 + H3, x = (Bw2 / 2) + C;
			SetParts(BoxGirder.Region(Bw, Bw2, Bw3, H2, C, C2, Htf, Htf2, Hf, Hf2, O, top), Slab(H2, x, x, H3), top);
		}
	}
}
