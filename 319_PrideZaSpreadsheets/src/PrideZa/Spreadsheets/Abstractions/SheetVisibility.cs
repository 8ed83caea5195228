namespace PrideZa.Spreadsheets.Abstractions
{
	public enum SheetVisibility
	{
		Visible,
		Hidden
	}
}
