namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of a slab: bars at a spacing across the slab's width.
	/// </summary>
	public interface IReinfBarsGroupUniformSlab : IReinfBarsGroupUniform
	{
		/// <summary>The spacing of the bars.</summary>
		double BarsDistance { get; set; }

		/// <summary>The number of bars on the slab's width (the width over the spacing).</summary>
		double NumBarsSlab { get; }

		/// <summary>The distance of the first bar's axis from the slab's edge.</summary>
		double FirstBarEdgeDist { get; set; }

		/// <summary>How the first bar's distance from the edge is set.</summary>
		TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; }
	}
}
