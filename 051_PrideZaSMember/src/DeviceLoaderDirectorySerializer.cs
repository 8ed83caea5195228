using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds a chapter header to the report.</summary>
	internal static class DeviceLoaderDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder, ChapterHeader header)
		{
			builder.AddChapterHeader(header);
		}
	}
}
