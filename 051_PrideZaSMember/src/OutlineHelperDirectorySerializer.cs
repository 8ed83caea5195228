using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;
using PrideZa.SMember.Services.Report;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a report's table of the settings' rows (name, value, unit).</summary>
	internal static class OutlineHelperDirectorySerializer
	{
		internal static SimpleTable UpdateDirectory(IEnumerable<f<string, object, object>> rows, TableColumnDefinition[] columns)
		{
			return new SimpleTable(rows, columns);
		}
	}
}
