namespace PrideZa.Spreadsheets.Abstractions
{
	public enum BorderLineStyle
	{
		None,
		Thin,
		Medium
	}
}
