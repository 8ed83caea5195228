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
	public class StandardSlabExtreme : ElementWithAttributes, ISectionExtremeBase
	{
		public StandardSlabExtreme(ISingleCheckSection section)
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

		/// <summary>Gets the loads of the extreme.</summary>
		public InputLoadsSlab LoadingInSlab { get; } = new InputLoadsSlab();

		public void Calculate()
		{
			this.Modify();
		}
	}
}
