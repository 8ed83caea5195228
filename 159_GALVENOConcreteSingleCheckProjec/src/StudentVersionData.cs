namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// What a student licence allows with a project's report: export, and whether the student
	/// turned it off. Without such a licence export is not enabled and the report is watermarked.
	/// </summary>
	public class StudentVersionData
	{
		/// <summary>Gets or sets whether the licence is a student's.</summary>
		public bool IsStudent { get; set; }

		/// <summary>Gets or sets whether the report may be exported without a watermark.</summary>
		public bool IsEnabledExport { get; set; }

		/// <summary>Gets or sets whether the student turned the export off.</summary>
		public bool DisabledExportbyStudent { get; set; }
	}
}
