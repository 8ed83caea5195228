using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A section checked on its own: its member, its reinforced section, how it is reported, and
	/// its extremes (the sets of loads it is checked for).
	/// </summary>
	public abstract class SectionBase : ElementBase, ISectionBase
	{
		public string Description { get; set; }

		public ICheckMember CheckMember { get; set; }

		public IReinforcedSection ReinfSection { get; set; }

		public SectionReportSetting ReportSetting { get; } = new SectionReportSetting();

		public int DesignMemberTimeAxisIndex { get; set; }

		public int DesignMemberSpanIndex { get; set; }

		/// <summary>Gets or sets the time of the check (its extremes keep their own).</summary>
		public double Time { get; set; }

		/// <summary>Gets the blocks of each report chapter of the section.</summary>
		public CheckResultChapterSetting PresentationSetting { get; } = new CheckResultChapterSetting();

		public ObservableCollection<ISectionExtremeBase> SectionExtremes { get; } = new ObservableCollection<ISectionExtremeBase>();

		public IList<ISectionExtremeBase> Extremes => this.SectionExtremes;

		/// <summary>Gets the name of the section's member.</summary>
		public string CheckMemberName => this.CheckMember?.Name;

		/// <summary>Adds an extreme to the section (the first of a new section, or a next one): one set of loads, none given yet, and gives it back.</summary>
		public ISectionExtremeBase CreateSectionExtreme()
		{
			var extreme = (StandardSectionExtreme)this.CreateExtremeEmpty1D();
			extreme.Description = "E " + this.SectionExtremes.Count;
			extreme.Setup.SetCombinationULS(true);
			extreme.Setup.SetCombinationSLSQuasiPermament(true);
			return extreme;
		}

		public ISectionExtremeBase CreateExtremeEmpty1D()
		{
			// The next free id: the views key the extremes by it, and a removed one leaves a gap.
			var extreme = new StandardSectionExtreme(this) { Id = this.SectionExtremes.Select(e => e.Id).DefaultIfEmpty(0).Max() + 1 };
			this.SectionExtremes.Add(extreme);
			return extreme;
		}

		public GALVENO.ServiceTypes.CalculationControl.CalculationStatus CalculationStatus { get; set; }

		/// <summary>The section's reinforced section: it is checked as it stands.</summary>
		public IReinforcedSection GetRealReinfSection(GALVENO.Services.Setup.ICalculationSetup setup)
		{
			return this.ReinfSection;
		}

		public double Position { get; set; }

		public SectionType SectionType { get; set; }

		public FireSectionPosition FireSectionPosition { get; set; }

		/// <summary>A section of its own stands in no tapered zone (no built section lies in one): its data holds for it alone.</summary>
		public double? GetPositionSectionInZone()
		{
			return null;
		}
	}
}
