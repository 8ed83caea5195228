/*
 * Gives indexed cell access to one sheet, building a new CellBinding on each lookup rather than
 * caching any.
 */
using PrideZa.Spreadsheets.Abstractions;

namespace Singletons
{
	internal sealed class WorksheetRange
	{
		private readonly PrideZa.Spreadsheets.Abstractions.SheetModel _data;

		public WorksheetRange(PrideZa.Spreadsheets.Abstractions.SheetModel data)
		{
			_data = data;
		}

		public CellBinding this[int row, int column] => new CellBinding(_data, row, column);
	}
}
