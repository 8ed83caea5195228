using System.Windows.Data;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a column of a report's table that reads the row's value at an index (its binding path a format of the index).</summary>
	internal static class DomainFactoryDirectorySerializer
	{
		internal static TableColumnDefinition UpdateDirectory(string pathFormat, int index, string header, IValueConverter converter)
		{
			return new TableColumnDefinition(string.Format(pathFormat, index), header, converter);
		}
	}
}
