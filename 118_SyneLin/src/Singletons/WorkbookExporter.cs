using PrideZa.DocGen.Interop;
using PrideZa.Spreadsheets.Abstractions;

namespace Singletons
{
	/// <summary>
	/// The exporter that writes the design output's workbooks to .xlsx files.
	/// </summary>
	internal static class WorkbookExporter
	{
		public static IWorkbookExporter Instance { get; } = new NativeExcelWorkbookExporter();
	}
}
