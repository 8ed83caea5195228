using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds a column to a table's columns.</summary>
	internal static class BookmarkTreeDirectorySerializer
	{
		internal static void UpdateDirectory(List<TableColumnDefinition> columns, TableColumnDefinition column)
		{
			columns.Add(column);
		}
	}
}
