using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A slab's layer of bars of one diameter at a distance from each other; the section holds the
	/// bars that lie in its width.
	/// </summary>
	public class ReinfBarsGroupUniformSlab : ReinfBarsGroupUniform, IReinfBarsGroupUniformSlab
	{
		public ReinfBarsGroupUniformSlab(IBarTypePos typeInputPosition, double diameter, IMaterial material, IReinforcedSectionObserver observer, int id, double barsDistance, TypeFirstBarEdgeDist typeFirstBarEdgeDist, double firstBarEdgeDist)
			: base(typeInputPosition, diameter, material, observer, id)
		{
			this.BarsDistance = barsDistance;
			this.TypeFirstBarEdgeDist = typeFirstBarEdgeDist;
			this.FirstBarEdgeDist = firstBarEdgeDist;
		}

		public double BarsDistance { get; set; }

		/// <summary>Gets the number of the layer's bars on a metre of the slab's width.</summary>
		public double NumBarsSlab => this.BarsDistance > 1e-9 ? 1.0 / this.BarsDistance : 0;

		/// <summary>Gets or sets the distance of the first bar's centre from the section's edge.</summary>
		public double FirstBarEdgeDist { get; set; }

		public TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; }
	}
}
