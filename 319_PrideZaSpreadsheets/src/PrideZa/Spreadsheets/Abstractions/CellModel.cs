using System.Collections.Generic;

namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A cell's content: a number, a text, or text made of formatted runs.
	/// </summary>
	public class CellModel
	{
		public string Text { get; set; }

		public double? Number { get; set; }

		/// <summary>
		/// When it holds runs, they make the cell's text, in order.
		/// </summary>
		public List<RichTextRun> RichRuns { get; } = new List<RichTextRun>();

		public static CellModel FromText(string text) => new CellModel { Text = text };

		public static CellModel FromNumber(double value) => new CellModel { Number = value };
	}
}
