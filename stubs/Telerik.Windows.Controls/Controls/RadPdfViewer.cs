// Stand-in for Telerik UI for WPF: a PDF viewer that keeps its document and which of its commands
// are enabled; it draws no page (a renderer is not rebuilt here).
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Fixed;

namespace Telerik.Windows.Controls
{
    public class RadPdfViewer : Control
    {
        public PdfDocumentSource DocumentSource { get; set; }

        public PdfViewerCommandDescriptors CommandDescriptors { get; } = new PdfViewerCommandDescriptors();
    }

    public class PdfViewerCommandDescriptors
    {
        public CommandDescriptor PrintCommandDescriptor { get; } = new CommandDescriptor();

        public CommandDescriptor CopyCommandDescriptor { get; } = new CommandDescriptor();

        public CommandDescriptor SelectAllCommandDescriptor { get; } = new CommandDescriptor();

        public CommandDescriptor TextSelectionCommandDescriptorsGroup { get; } = new CommandDescriptor();

        public CommandDescriptor AdditionalCommandDescriptorsGroup { get; } = new CommandDescriptor();
    }

    public class CommandDescriptor
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class RadPdfViewerToolBar : Control
    {
        public static readonly DependencyProperty RadPdfViewerProperty = DependencyProperty.Register(
            nameof(RadPdfViewer), typeof(RadPdfViewer), typeof(RadPdfViewerToolBar), new PropertyMetadata(null));

        public RadPdfViewer RadPdfViewer
        {
            get => (RadPdfViewer)GetValue(RadPdfViewerProperty);
            set => SetValue(RadPdfViewerProperty, value);
        }

        public bool HasPrintButton { get; set; } = true;

        public bool HasPanTextSelectionGroup { get; set; } = true;
    }
}
