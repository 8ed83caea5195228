namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A number format code ("##0.00") for a block of cells.
	/// </summary>
	public class RangeNumberFormat
	{
		public RangeNumberFormat(CellRange range, string format)
		{
			Range = range;
			Format = format;
		}

		public CellRange Range { get; }

		public string Format { get; }
	}
}
