using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// One section of a concrete member that is checked on its own: the member it lies on and the
	/// reinforced section it checks. The project keeps them in its container storage.
	/// </summary>
	public interface ISingleCheckSection : IModelItem
	{
		/// <summary>Gets or sets the text that names the section in the views and the report.</summary>
		string Description { get; set; }

		/// <summary>Gets or sets the member the section is checked on.</summary>
		ICheckMember CheckMember { get; set; }

		/// <summary>Gets or sets the reinforced cross-section of the section.</summary>
		IReinforcedSection ReinfSection { get; set; }

		/// <summary>Gets how the section is written in the report.</summary>
		SectionReportSetting ReportSetting { get; }

		/// <summary>Gets or sets which of the member's time axes (its concrete member data's) the section is checked on.</summary>
		int DesignMemberTimeAxisIndex { get; set; }

		/// <summary>Gets or sets the state of the section's last calculation.</summary>
		GALVENO.ServiceTypes.CalculationControl.CalculationStatus CalculationStatus { get; set; }

		/// <summary>The reinforced section that is checked at the section, with the project's setup.</summary>
		IReinforcedSection GetRealReinfSection(GALVENO.Services.Setup.ICalculationSetup setup);
		/// <summary>Gets or sets which span of the member (its concrete member data's column and beam data) the section lies in.</summary>
		int DesignMemberSpanIndex { get; set; }

		/// <summary>Gets the time of the check on the section's time axis, in seconds (0 where the section is checked at no particular time).</summary>
		double Time { get; }

		/// <summary>The relative position of the section in its tapered zone, to which its alternative section data is tied; null where it stands in none.</summary>
		double? GetPositionSectionInZone();
	}
}
