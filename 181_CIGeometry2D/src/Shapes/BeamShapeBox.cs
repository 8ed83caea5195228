using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A box girder H2 high (see BoxGirder): bottom Bw, webs Bw3 thick sloping out to Bw2, cantilevers C long (Hf2 thick at the root,
	/// C2 at the tip), top slab Htf and bottom slab Hf thick, inner top corners chamfered O.
	/// </summary>
	public class BeamShapeBox : Region2D
	{
		public BeamShapeBox(bool build)
		{
			SetDimensions(1.5, 2.0, 0.3, 1.5, 1.0, 0.2, 0.25, 0.2, 0.35, 0.2);
		}

		public double Bw { get; private set; }

		public double Bw2 { get; private set; }

		public double Bw3 { get; private set; }

		public double H2 { get; private set; }

		public double C { get; private set; }

		public double C2 { get; private set; }

		public double Htf { get; private set; }

		public double Hf { get; private set; }

		public double Hf2 { get; private set; }

		public double O { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double bw, double bw2, double bw3, double h2, double c, double c2, double htf, double hf, double hf2, double o)
		{
			Bw = bw;
			Bw2 = bw2;
			Bw3 = bw3;
			H2 = h2;
			C = c;
			C2 = c2;
			Htf = htf;
			Hf = hf;
			Hf2 = hf2;
			O = o;
			IRegion2D box = BoxGirder.Region(Bw, Bw2, Bw3, H2, C, C2, Htf, Htf, Hf, Hf2, O, H2);
			Outline = box.Outline;
			Openings = box.Openings;
		}
	}
}
