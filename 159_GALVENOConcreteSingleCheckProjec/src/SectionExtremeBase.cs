using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructuralElements;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// An extreme of a section (a set of loads it is checked for). Its member, reinforced section
	/// and report settings are the section's.
	/// </summary>
	public abstract class SectionExtremeBase : ElementWithAttributes, ISectionExtremeBase
	{
		protected SectionExtremeBase(ISingleCheckSection section)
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

		public int DesignMemberTimeAxisIndex
		{
			get => this.Section.DesignMemberTimeAxisIndex;
			set => this.Section.DesignMemberTimeAxisIndex = value;
		}

		public int DesignMemberSpanIndex
		{
			get => this.Section.DesignMemberSpanIndex;
			set => this.Section.DesignMemberSpanIndex = value;
		}

		/// <summary>Gets or sets the time of the check on the time axis, in seconds as its time points (a staged section's extremes set it).</summary>
		public double Time { get; set; }

		/// <summary>Tells the extreme's new data to those who follow it (its loads changed).</summary>
		public void Calculate()
		{
			this.Modify();
		}

		public GALVENO.ServiceTypes.CalculationControl.CalculationStatus CalculationStatus { get; set; }

		/// <summary>The section's reinforced section: it is checked as it stands.</summary>
		public IReinforcedSection GetRealReinfSection(GALVENO.Services.Setup.ICalculationSetup setup)
		{
			return this.ReinfSection;
		}

		/// <summary>The section of an extreme stands in no tapered zone: its data holds for it alone.</summary>
		public double? GetPositionSectionInZone()
		{
			return null;
		}
	}
}
