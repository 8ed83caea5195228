using System.Windows.Data;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a column of a report's table.</summary>
	internal static class LineQueueDirectorySerializer
	{
		internal static TableColumnDefinition UpdateDirectory(string propertyName, string displayName, IValueConverter converter)
		{
			return new TableColumnDefinition(propertyName, displayName, converter);
		}
	}
}
