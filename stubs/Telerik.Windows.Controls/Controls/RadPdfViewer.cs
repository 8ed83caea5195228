// Stand-in for Telerik UI for WPF: a PDF viewer that keeps its document and which of its commands
// are enabled; it draws no page (a renderer is not rebuilt here).
using System.Windows.Controls;
using Telerik.Windows.Documents.Fixed;

namespace Telerik.Windows.Controls
{
    public class RadPdfViewer : Control
    {
        public PdfDocumentSource DocumentSource { get; set; }

        public PdfViewerCommandDescriptors CommandDescriptors { get; } = new PdfViewerCommandDescriptors();
    }
}
