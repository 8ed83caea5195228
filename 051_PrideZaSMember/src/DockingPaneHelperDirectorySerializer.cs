using System.Collections.Generic;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds the explanations of the tables' symbols to the report, as one table under a heading.</summary>
	internal static class DockingPaneHelperDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder, List<SimpleTable> tables, string header, bool useAlternatingRowBackground)
		{
			builder.AddExplanationTable(tables, header, useAlternatingRowBackground);
		}
	}
}
