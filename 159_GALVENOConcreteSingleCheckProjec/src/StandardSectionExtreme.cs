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
	public class StandardSectionExtreme : ElementWithAttributes, ISectionExtremeBase
	{
		public StandardSectionExtreme(ISingleCheckSection section)
		{
			this.Section = section;
		}

		public ISingleCheckSection Section { get; }

		public string Description { get; set; }

		public ICheckMember CheckMember
		{
			get => this.Section.CheckMember;
			set => this.Section.CheckMember = value;
		}

		public IReinforcedSection ReinfSection
		{
			get => this.Section.ReinfSection;
			set => this.Section.ReinfSection = value;
		}

		public SectionReportSetting ReportSetting => this.Section.ReportSetting;

		/// <summary>Gets what the extreme is checked for.</summary>
		public SectionExtremeSetup Setup { get; } = new SectionExtremeSetup();

		/// <summary>Tells the extreme's new data to those who follow it (its loads changed).</summary>
		public void Calculate()
		{
			this.Modify();
		}
	}
}
