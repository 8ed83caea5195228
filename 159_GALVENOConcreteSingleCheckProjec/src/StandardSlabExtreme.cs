using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructuralElements;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// One set of loads of a two-way slab's section.
	/// </summary>
	public class StandardSlabExtreme : SectionExtremeBase
	{
		public StandardSlabExtreme(ISingleCheckSection section)
			: base(section)
		{
		}

		/// <summary>Gets the loads of the extreme.</summary>
		public InputLoadsSlab LoadingInSlab { get; } = new InputLoadsSlab();

		/// <summary>Gets the loads of the extreme (the name the single-check window reads them under).</summary>
		public InputLoadsSlab LoadsInSlab => this.LoadingInSlab;
	}
}
