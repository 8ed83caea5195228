using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The reinforced section of a slab reinforced in two directions: a strip of the slab of unit
	/// width, given by its thickness and concrete, with no cross-section of its own; its bars are
	/// layers at an angle in the slab's plane (<see cref="IReinfBarsGroupUniformTwoWaySlab"/>).
	/// </summary>
	public interface IReinforcedSection2D : IReinforcedSection
	{
		/// <summary>The slab's concrete.</summary>
		IMaterial Material { get; set; }

		/// <summary>The slab's thickness (m); a strip of unit width has this area (m2 per m).</summary>
		double SlabThickness { get; set; }
	}
}
