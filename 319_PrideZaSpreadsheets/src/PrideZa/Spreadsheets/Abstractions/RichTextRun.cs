namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A piece of a cell's text with its own font settings.
	/// </summary>
	public class RichTextRun
	{
		public RichTextRun(string text)
		{
			Text = text;
		}

		public string Text { get; }

		public bool Bold { get; set; }

		public bool Subscript { get; set; }
	}
}
