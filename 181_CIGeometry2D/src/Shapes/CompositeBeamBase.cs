using System.Collections.Generic;
using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace CI.Geometry2D
{
	/// <summary>
	/// A composite beam section of two parts: the beam (the first part) and the concrete cast on it
	/// (the second part), built from dimensions with x across the section from the beam's axis and y
	/// from the beam's bottom up, the whole then centred in height on the origin.
	/// </summary>
	public abstract class CompositeBeamBase : Regions2D
	{
		protected CompositeBeamBase()
		{
		}

		protected CompositeBeamBase(IRegion2D beam, IRegion2D slab, IMaterial beamMaterial, IMaterial slabMaterial)
		{
			CrossSection_1stPart = beam;
			CrossSection_2ndPart = slab;
			BeamMaterial = beamMaterial;
			SlabMaterial = slabMaterial;
		}

		public IMaterial BeamMaterial { get; }

		public IMaterial SlabMaterial { get; }

		protected void SetParts(IEnumerable<Point> beam, IEnumerable<Point> slab, double height) => SetParts(new Region2D(ShapeOutline.Polygon(beam, height)), slab, height);

		protected void SetParts(IRegion2D beam, IEnumerable<Point> slab, double height)
		{
			CrossSection_1stPart = beam;
			CrossSection_2ndPart = new Region2D(ShapeOutline.Polygon(slab, height));
		}

		/// <summary>
		/// A slab resting at y, reaching left of the axis and right of it, thickness thick, over a
		/// downstand haunchWidth wide and haunchHeight deep centred on the axis (none where it is 0).
		/// </summary>
		protected static Point[] Slab(double y, double left, double right, double thickness, double haunchWidth = 0.0, double haunchHeight = 0.0)
		{
			double w = haunchWidth / 2, ys = y + haunchHeight, yt = ys + thickness;
			return new[] { new Point(-w, y), new Point(w, y), new Point(w, ys), new Point(right, ys), new Point(right, yt), new Point(-left, yt), new Point(-left, ys), new Point(-w, ys) };
		}
	}
}
