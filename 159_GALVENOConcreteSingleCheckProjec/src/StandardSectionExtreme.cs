using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructuralElements;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// An extreme of a section: the loads it is checked for in each limit state. Its member,
	/// reinforced section and report settings are the section's.
	/// </summary>
	public class StandardSectionExtreme : SectionExtremeBase
	{
		public StandardSectionExtreme(ISingleCheckSection section)
			: base(section)
		{
		}

		/// <summary>Gets what the extreme is checked for.</summary>
		public SectionExtremeSetup Setup { get; } = new SectionExtremeSetup();
	}
}
