namespace PrideZa.Pdf.Abstractions
{
	/// <summary>
	/// The permissions an encrypted PDF grants its reader.
	/// </summary>
	public class PdfEncryptionOptions
	{
		public bool AllowExtractContent { get; set; }

		public bool AllowAccessibilityExtractContent { get; set; }

		public bool AllowModifyAnnotations { get; set; }

		public bool AllowModifyDocument { get; set; }

		public bool AllowFormsFill { get; set; }

		public bool AllowFullQualityPrint { get; set; }
	}
}
