using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite plate: a rectangle B wide and H high with a layer Hc thick and as wide cast on it.
	/// </summary>
	public class CompositeBeamPlate : CompositeBeamBase
	{
		public CompositeBeamPlate()
		{
			SetDimensions(0.4, 0.6, 0.2);
		}

		/// <summary>The two parts as a section's components hold them, with their materials.</summary>
		public CompositeBeamPlate(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
			: base(beam, slab, beamMaterial, slabMaterial)
		{
		}

		public double B { get; private set; }

		public double H { get; private set; }

		public double Hc { get; private set; }

		/// <summary>Sets the dimensions and rebuilds the outline.</summary>
		public void SetDimensions(double b, double h, double hc)
		{
			B = b;
			H = h;
			Hc = hc;
			double top = H + Hc;
			SetParts(ShapeOutline.Symmetric(new Point(B / 2, 0), new Point(B / 2, H)), Slab(H, B / 2, B / 2, Hc), top);
		}
	}
}
