using PrideZa.ReportTools.ReportBuilder;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: ends a line of the report.</summary>
	internal static class DatabaseProviderDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder)
		{
			builder.NewLine();
		}
	}
}
