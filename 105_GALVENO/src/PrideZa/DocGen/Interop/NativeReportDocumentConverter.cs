using PrideZa.Reporting.Abstractions;
using PrideZa.WebBrowser.Html;

namespace PrideZa.DocGen.Interop
{
	/// <summary>
	/// Writes a report's HTML as a Word document through the report viewer's HTML-to-Word converter.
	/// </summary>
	public class NativeReportDocumentConverter : IReportDocumentConverter
	{
		public void ConvertHtmlToWord(ReportConversionRequest request)
		{
			var converter = new HtmlToDocConverter
			{
				OriginalFileAdress = request.OriginalFileAddress,
				Path = request.OutputPath,
			};
			converter.SetHtmlInString(request.SourceHtml);
			converter.Convert();
		}
	}
}
