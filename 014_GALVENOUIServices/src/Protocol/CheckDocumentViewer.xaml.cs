using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace GALVENO.UI.Services.Protocol
{
    /// <summary>
    /// Interaction logic for DocumentViewer.xaml
    /// </summary>
    public partial class CheckDocumentViewer : System.Windows.Controls.UserControl
    {
        public CheckDocumentViewer()
        {
            InitializeComponent();
            DocumentView.Unloaded += OnDocumentViewUnloaded;
            DocumentView.Loaded += OnDocumentViewLoaded;
        }

        /// <summary>
        /// Restricts the viewer: keys are swallowed and mouse-up is marked handled so the context
        /// menu does not open.
        /// </summary>
        public void SetStudentVersion()
        {
            DocumentView.PreviewKeyDown += DocumentView_PreviewKeyDown;
            DocumentView.MouseUp += (s, e) => e.Handled = true;  //disable context menu
        }

        public FlowDocument Document
        {
            get => DocumentView.Document;
            set => DocumentView.Document = value;
        }

        private FlowDocument _detachedDocument;

        /// <summary>
        /// Reattaches the document detached on unload when the viewer is shown again, unless it is now hosted elsewhere.
        /// </summary>
        private void OnDocumentViewLoaded(object sender, RoutedEventArgs e)
        {
            if (DocumentView.Document == null && _detachedDocument != null && _detachedDocument.Parent == null)
                DocumentView.Document = _detachedDocument;
            _detachedDocument = null;
        }

        /// <summary>
        /// Detaches the document on unload, keeping its content, so the same FlowDocument can be
        /// assigned to another viewer.
        /// </summary>
        private void OnDocumentViewUnloaded(object sender, RoutedEventArgs e)
        {
            if (DocumentView.Document != null)
            {
                _detachedDocument = DocumentView.Document;
                DocumentView.Document = null;
            }
        }

        private void DocumentView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C empties the clipboard instead of copying.
            if (e.Key == Key.C)
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    Clipboard.Clear();
            // Every key is marked handled, not only Ctrl+C, so selection and navigation keys also
            // do nothing in this mode.
            e.Handled = true;
        }
    }
}
