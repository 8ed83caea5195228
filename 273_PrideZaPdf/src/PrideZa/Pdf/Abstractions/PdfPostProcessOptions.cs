namespace PrideZa.Pdf.Abstractions
{
	/// <summary>
	/// What the post-processor does to a PDF; no encryption when Encryption is null.
	/// </summary>
	public class PdfPostProcessOptions
	{
		public bool ClearTitle { get; set; }

		public bool AddPageNumbers { get; set; }

		public PdfEncryptionOptions Encryption { get; set; }
	}
}
