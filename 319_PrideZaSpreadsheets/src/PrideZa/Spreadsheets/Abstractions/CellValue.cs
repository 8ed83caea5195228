namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A plain text or number cell.
	/// </summary>
	public class CellValue : CellModel
	{
		public CellValue(string text)
		{
			Text = text;
		}

		public CellValue(double number)
		{
			Number = number;
		}
	}
}
