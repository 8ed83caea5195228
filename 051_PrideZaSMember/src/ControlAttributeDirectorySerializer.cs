using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a list of a table's columns, sized for the columns to come.</summary>
	internal static class ControlAttributeDirectorySerializer
	{
		internal static List<TableColumnDefinition> UpdateDirectory(int capacity)
		{
			return new List<TableColumnDefinition>(capacity);
		}
	}
}
