namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// Whether and how a section is written in the report.
	/// </summary>
	public class SectionReportSetting
	{
		/// <summary>Gets or sets whether the section is written in the report.</summary>
		public bool Print { get; set; } = true;

		/// <summary>Gets or sets the settings of the section's chapter.</summary>
		public ISectionDocumentSetting SectionDocumentSettings { get; set; }
	}
}
