using System.Collections;
using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a report's table of rows read by its columns.</summary>
	internal static class OutlineHelperDirectorySerializer
	{
		internal static SimpleTable UpdateDirectory(IEnumerable rows, IEnumerable<TableColumnDefinition> columns)
		{
			return new SimpleTable(rows, columns);
		}
	}
}
