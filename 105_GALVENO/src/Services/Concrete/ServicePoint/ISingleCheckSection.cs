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

		/// <summary>Gets or sets the index of the design member's span that the section lies in.</summary>
		int DesignMemberSpanIndex { get; set; }
	}
}
