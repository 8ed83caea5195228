using System.Collections.Generic;

namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A workbook held in memory: its sheets in order and its named cell styles. An
	/// <see cref="IWorkbookExporter"/> writes it to a file.
	/// </summary>
	public class WorkbookModel
	{
		public List<SheetModel> Sheets { get; } = new List<SheetModel>();

		/// <summary>
		/// The same sheets, under the name that 118's worksheet collection gives them.
		/// </summary>
		public List<SheetModel> Worksheets => this.Sheets;

		/// <summary>
		/// Styles by name; a sheet's <see cref="StyledRange"/> refers to them by that name.
		/// </summary>
		public Dictionary<string, CellStyle> Styles { get; } = new Dictionary<string, CellStyle>();
	}
}
