// Stand-in for Telerik UI for WPF: the PDF document a RadPdfViewer shows, kept as the stream it was
// read from (no PDF is parsed or drawn here).
using System.IO;

namespace Telerik.Windows.Documents.Fixed
{
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; }
    }
}
