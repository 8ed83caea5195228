using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds a table to the report.</summary>
	internal static class PathSetDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder, SimpleTable table)
		{
			builder.AddSimpleTable(table);
		}
	}
}
