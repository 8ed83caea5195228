/*
 * Builds a workbook model holding the requested number of worksheets and saves it to a file
 * through the shared exporter instance.
 */
using PrideZa.Spreadsheets.Abstractions;

namespace Singletons
{
	internal sealed class OutputSheetSet
	{
		private readonly WorksheetCollection _worksheets;
		private readonly PrideZa.Spreadsheets.Abstractions.WorkbookModel _model = new PrideZa.Spreadsheets.Abstractions.WorkbookModel();

		public OutputSheetSet(int sheetCount)
		{
			// Must come before the loop, since AddWorksheet adds each sheet to this model; a
			// sheetCount of zero or less adds none.
			_worksheets = new WorksheetCollection(Model);

			for (int n = 0; n < sheetCount; n++)
			{
				Worksheets.AddWorksheet();
			}
		}

		public PrideZa.Spreadsheets.Abstractions.WorkbookModel Model => _model;

		public WorksheetCollection Worksheets => _worksheets;

		public void SaveAs(string fileName)
		{
			WorkbookExporter.Instance.Save(Model, fileName);
		}
	}
}
