using GALVENO.Prestress.TendonDesignerProject;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Which chapters a design member's report prints: the design beam's document setting under
	/// the name the design member screens use.
	/// </summary>
	public interface IDesignMemberDocumentSetting : IDesignBeamDocumentSetting
	{
		/// <summary>The stress chapter's setting, edited beside the other chapters' settings.</summary>
		IProtocolSettingsItem StressSet { get; set; }
	}
}
