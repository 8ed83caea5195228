// Stand-in for Telerik UI for WPF: the tool bar of a PDF viewer; it keeps its viewer and which
// buttons it has.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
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
