namespace PrideZa.Reporting.Abstractions
{
	/// <summary>
	/// Converts a report's HTML into a document file.
	/// </summary>
	public interface IReportDocumentConverter
	{
		void ConvertHtmlToWord(ReportConversionRequest request);
	}
}
