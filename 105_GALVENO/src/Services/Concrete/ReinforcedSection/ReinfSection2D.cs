using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The reinforced section of a slab reinforced in two directions (see <see cref="IReinforcedSection2D"/>):
	/// made with the project's default concrete, it has no cross-section; a copy keeps its concrete
	/// and thickness.
	/// </summary>
	public class ReinfSection2D : ReinfSection, IReinforcedSection2D
	{
		public ReinfSection2D(IMatConcrete material)
		{
			this.Material = material;
		}

		public IMaterial Material { get; set; }

		/// <summary>The slab's concrete.</summary>
		protected override IMaterial SectionConcrete => this.Material;

		/// <summary>The slab's thickness (m); 0 until one is entered, when the slab has no shape yet
		/// (105's single check asks for a thickness above 0).</summary>
		public double SlabThickness { get; set; }

		/// <summary>A section of a slab reinforced in two directions.</summary>
		public override bool TwoWaySlabSection()
		{
			return true;
		}

		/// <summary>The slab's thickness (<see cref="SlabThickness"/>).</summary>
		public override double TwoWaySlabThickness()
		{
			return this.SlabThickness;
		}

		protected override ReinfSection CreateEmptyCopy()
		{
			return new ReinfSection2D(this.Material as IMatConcrete) { Material = this.Material, SlabThickness = this.SlabThickness };
		}
	}
}
