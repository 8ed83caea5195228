namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// What the report of the check of a section reinforced with GFRP bars holds; its type picks the GFRP settings page.
	/// </summary>
	public class SectionDocumentSettingGFRP : SectionDocumentSetting
	{
	}
}
