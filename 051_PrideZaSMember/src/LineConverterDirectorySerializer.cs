using System.Windows.Data;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a column of a report's table with the explanation of its symbol.</summary>
	internal static class LineConverterDirectorySerializer
	{
		internal static TableColumnDefinition UpdateDirectory(string propertyName, string header, IValueConverter converter, string explanation)
		{
			return new TableColumnDefinition(propertyName, header, converter) { Explanation = explanation };
		}
	}
}
