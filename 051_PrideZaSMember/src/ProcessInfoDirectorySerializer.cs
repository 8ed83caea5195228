using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: records a table that the report wrote.</summary>
	internal static class ProcessInfoDirectorySerializer
	{
		internal static void UpdateDirectory(List<SimpleTable> tables, SimpleTable table)
		{
			tables.Add(table);
		}
	}
}
