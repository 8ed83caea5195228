namespace PrideZa.Reporting.Abstractions
{
	/// <summary>
	/// A report to convert: its HTML, the file it was shown from (its pictures and header file sit
	/// beside it) and the file to write.
	/// </summary>
	public class ReportConversionRequest
	{
		public string SourceHtml { get; set; }

		public string OriginalFileAddress { get; set; }

		public string OutputPath { get; set; }
	}
}
