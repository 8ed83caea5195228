namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// Writes a workbook model to a spreadsheet file.
	/// </summary>
	public interface IWorkbookExporter
	{
		void Save(WorkbookModel model, string filePath);
	}
}
