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
	public class StagedSectionExtreme : ElementWithAttributes, ISectionExtremeBase
	{
		public StagedSectionExtreme(ISingleCheckSection section)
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

		/// <summary>Gets or sets the time of the check, in days.</summary>
		public double Time { get; set; }

		/// <summary>Gets the loads of the extreme.</summary>
		public InputLoadsStagedSectionExtreme LoadingInSection { get; } = new InputLoadsStagedSectionExtreme();

		public void Calculate()
		{
			this.Modify();
		}
	}
}
