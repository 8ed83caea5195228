namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// How a section's checks are written in the report: under which name.
	/// </summary>
	public class SectionDocumentSetting : ISectionDocumentSetting
	{
		public string SectDocSettingDescription { get; set; }
	}
}
