using System.Collections.Generic;

namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// One sheet of a <see cref="WorkbookModel"/>: its cells by 1-based row and column, and what
	/// is laid over them (styles, wrapping, names, number formats, row heights, a chart).
	/// </summary>
	public class SheetModel
	{
		public SheetModel(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public bool IsActive { get; set; }

		public SheetVisibility Visibility { get; set; }

		public Dictionary<CellRef, CellModel> Cells { get; } = new Dictionary<CellRef, CellModel>();

		/// <summary>
		/// Applied in list order, so a later range's style wins where two overlap.
		/// </summary>
		public List<StyledRange> StyledRanges { get; } = new List<StyledRange>();

		public List<CellRange> WrapTextRanges { get; } = new List<CellRange>();

		public List<NamedRange> Ranges { get; } = new List<NamedRange>();

		public List<RangeNumberFormat> NumberFormats { get; } = new List<RangeNumberFormat>();

		/// <summary>
		/// Row heights in points by 1-based row.
		/// </summary>
		public Dictionary<int, double> RowHeights { get; } = new Dictionary<int, double>();

		public ChartDefinition Chart { get; set; }
	}
}
