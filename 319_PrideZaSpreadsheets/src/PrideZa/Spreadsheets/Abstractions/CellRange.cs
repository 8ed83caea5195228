namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// An inclusive block of cells, 1-based.
	/// </summary>
	public class CellRange
	{
		public CellRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			FirstRow = firstRow;
			FirstColumn = firstColumn;
			LastRow = lastRow;
			LastColumn = lastColumn;
		}

		public int FirstRow { get; }

		public int FirstColumn { get; }

		public int LastRow { get; }

		public int LastColumn { get; }
	}
}
