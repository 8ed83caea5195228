using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructuralElements;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// One time at which a staged section is checked, with the loads acting then.
	/// </summary>
	public class StagedSectionExtreme : SectionExtremeBase
	{
		public StagedSectionExtreme(ISingleCheckSection section)
			: base(section)
		{
		}

		/// <summary>Gets the loads of the extreme.</summary>
		public InputLoadsStagedSectionExtreme LoadingInSection { get; } = new InputLoadsStagedSectionExtreme();
	}
}
