using PrideZa.Spreadsheets.Abstractions;
using System;

namespace Singletons
{
	internal sealed class ExcelSheet
	{
		private readonly PrideZa.Spreadsheets.Abstractions.SheetModel _model;

		private readonly WorksheetRange _range;

		public ExcelSheet(PrideZa.Spreadsheets.Abstractions.SheetModel model)
		{
			_model = model;
			// The range wraps the same sheet model, so cell writes land on this sheet.
			_range = new WorksheetRange(model);
		}

		public string Name
		{
			get => _model.Name;
			set => _model.Name = value;
		}

		public WorksheetRange Range => _range;

		/// <summary>
		/// The sheet's cells under the name other pieces give the range.
		/// </summary>
		public WorksheetRange Cells => _range;

		/// <summary>
		/// Gets the worksheet.
		/// </summary>
		public ExcelSheet AsWorksheet => this;

		/// <summary>
		/// Only sets this sheet active; other sheets keep their flag.
		/// </summary>
		public void Select()
		{
			_model.IsActive = true;
		}
	}
}
