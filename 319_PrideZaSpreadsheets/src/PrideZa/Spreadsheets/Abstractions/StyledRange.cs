namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A block of cells formatted with the workbook's style of the given name.
	/// </summary>
	public class StyledRange
	{
		public StyledRange(CellRange range, string styleName)
		{
			Range = range;
			StyleName = styleName;
		}

		public CellRange Range { get; }

		public string StyleName { get; }
	}
}
