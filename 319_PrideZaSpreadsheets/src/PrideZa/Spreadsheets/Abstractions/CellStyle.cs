namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A named cell format; what is left unset keeps the sheet's default.
	/// </summary>
	public class CellStyle
	{
		public bool Bold { get; set; }

		public double? FontSize { get; set; }

		public ArgbColor? FillColor { get; set; }

		public HorizontalAlignment? HorizontalAlignment { get; set; }

		public BorderLineStyle BorderLeft { get; set; }

		public BorderLineStyle BorderRight { get; set; }

		public BorderLineStyle BorderTop { get; set; }

		public BorderLineStyle BorderBottom { get; set; }
	}
}
