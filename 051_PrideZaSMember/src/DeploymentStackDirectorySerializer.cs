using PrideZa.ReportTools.ReportBuilder;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds a heading of the given level to the report.</summary>
	internal static class DeploymentStackDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder, int level, string header)
		{
			builder.AddHeader(level, header);
		}
	}
}
