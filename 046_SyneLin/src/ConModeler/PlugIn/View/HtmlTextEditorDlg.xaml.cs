/*
 * Dialog window that shows a control supplied by the caller inside its MyContent area. OK sets
 * DialogResult to true and Cancel sets it to false, and both then close the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using System.Windows.Interop;

namespace ConModeler.PlugIn.View
{
    /// <summary>
    /// Interaction logic for HtmlTextEditorDlg.xaml
    /// </summary>
    public partial class HtmlTextEditorDlg : RadWindow
    {
        public HtmlTextEditorDlg(System.Windows.Controls.Control content)
        {
            InitializeComponent();
            this.MyContent.Content = content;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // DialogResult is set before Close, so a caller that reads it once the dialog has
            // closed sees false.
            this.DialogResult = false;
            this.Close();
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
