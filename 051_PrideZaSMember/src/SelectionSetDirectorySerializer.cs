using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives how many tables the report wrote.</summary>
	internal static class SelectionSetDirectorySerializer
	{
		internal static int UpdateDirectory(List<SimpleTable> tables)
		{
			return tables.Count;
		}
	}
}
