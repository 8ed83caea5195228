/*
 * Pairs each sheet added to the workbook model with an ExcelSheet wrapper, kept in a parallel list
 * so callers index sheets in creation order.
 */
using PrideZa.Spreadsheets.Abstractions;
using System.Collections.Generic;

namespace Singletons
{
	internal sealed class WorksheetCollection
	{
		private readonly PrideZa.Spreadsheets.Abstractions.WorkbookModel _model;
		private readonly List<ExcelSheet> _list = new List<ExcelSheet>();

		public WorksheetCollection(PrideZa.Spreadsheets.Abstractions.WorkbookModel model)
		{
			_model = model;
		}

		public int Count => _list.Count;

		public ExcelSheet this[int index] => _list[index];

		public ExcelSheet AddWorksheet()
		{
			string prefix = ResourceStrings.GetText(8340);

			// Numbering counts this wrapper list: with two sheets already added, the new sheet is
			// named prefix followed by 3.
			int number = _list.Count + 1;

			SheetModel sheet = new PrideZa.Spreadsheets.Abstractions.SheetModel(prefix + number.ToString());
			// The same SheetModel goes into the workbook and the wrapper, so renames through the
			// wrapper reach the saved workbook.
			_model.Worksheets.Add(sheet);
			ExcelSheet worksheet = new ExcelSheet(sheet);

			_list.Add(worksheet);

			return worksheet;
		}
	}
}
