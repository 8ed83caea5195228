using System;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PrideZa.Pdf.Abstractions;

namespace PrideZa.DocGen.Interop
{
	/// <summary>
	/// Post-processes a printed report's PDF through PDFsharp: clears its title, numbers its pages
	/// ("n / count" at the foot) and encrypts it with the given permissions (PDFsharp sets no
	/// accessibility permission of its own).
	/// </summary>
	public class NativePdfPostProcessor : IPdfPostProcessor
	{
		public void Process(string filePath, PdfPostProcessOptions options)
		{
			using (PdfDocument document = PdfReader.Open(filePath, PdfDocumentOpenMode.Modify))
			{
				if (options.ClearTitle)
				{
					document.Info.Title = string.Empty;
				}

				if (options.AddPageNumbers)
				{
					var font = new XFont("Arial", 8);
					for (int i = 0; i < document.PageCount; i++)
					{
						PdfPage page = document.Pages[i];
						using (XGraphics graphics = XGraphics.FromPdfPage(page))
						{
							var foot = new XRect(0, page.Height.Point - 30, page.Width.Point, 20);
							graphics.DrawString($"{i + 1} / {document.PageCount}", font, XBrushes.Black, foot, XStringFormats.Center);
						}
					}
				}

				if (options.Encryption != null)
				{
					var security = document.SecuritySettings;
					security.OwnerPassword = Guid.NewGuid().ToString("N");
					security.PermitExtractContent = options.Encryption.AllowExtractContent;
					security.PermitAnnotations = options.Encryption.AllowModifyAnnotations;
					security.PermitModifyDocument = options.Encryption.AllowModifyDocument;
					security.PermitFormsFill = options.Encryption.AllowFormsFill;
					security.PermitFullQualityPrint = options.Encryption.AllowFullQualityPrint;
				}

				document.Save(filePath);
			}
		}
	}
}
