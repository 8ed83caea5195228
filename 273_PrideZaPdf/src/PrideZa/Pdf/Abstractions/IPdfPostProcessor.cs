namespace PrideZa.Pdf.Abstractions
{
	/// <summary>
	/// Finishes a PDF file in place after it was printed.
	/// </summary>
	public interface IPdfPostProcessor
	{
		void Process(string filePath, PdfPostProcessOptions options);
	}
}
