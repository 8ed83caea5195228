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
			this.LoadingInSection = new InputLoads(this.Setup);
		}

		/// <summary>Gets what the extreme is checked for.</summary>
		public SectionExtremeSetup Setup { get; } = new SectionExtremeSetup();

		/// <summary>Gets the loads of the extreme: the loads of its setup, with which combinations the views and the report take.</summary>
		public InputLoads LoadingInSection { get; }
	}
}
