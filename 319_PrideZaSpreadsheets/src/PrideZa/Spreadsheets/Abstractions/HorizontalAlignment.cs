namespace PrideZa.Spreadsheets.Abstractions
{
	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right
	}
}
