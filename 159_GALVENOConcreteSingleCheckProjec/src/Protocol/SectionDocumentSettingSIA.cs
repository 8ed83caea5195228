namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// What the report of a section checked by the SIA code holds: the settings of every code, shown
	/// by the SIA panel (ProtocolSettingsSectionControlSIA, which the module registers under this type's name).
	/// </summary>
	public class SectionDocumentSettingSIA : SectionDocumentSetting
	{
	}
}
