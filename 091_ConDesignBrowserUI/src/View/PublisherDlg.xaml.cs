/*
 * Code-behind for the modal publisher dialog. The Cancel button logs the click and closes through
 * Close(bool), which stores Result. CanClose always returns true, so neither that path nor the
 * OnClosing handler ever blocks a close.
 */
using PrideZa.Diagnostics;
using System.Windows;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for PublisherDlg.xaml
    /// </summary>
    public partial class PublisherDlg
    {
        static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.publisherdlg", LoggerCreationOptions.Shared);

        /// <summary>
        /// Constructor
        /// </summary>
        public PublisherDlg()
        {
            InitializeComponent();
            // Any close other than one that passes true through Close(bool) leaves Result false.
            Result = false;
        }

        public bool Result { get; set; }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("Cancel", "button"), "PublisherDlg");
            Close(false);
        }

        private bool CanClose()
        {
            return true;
        }

        private void Close(bool result)
        {
            if (CanClose())
            {
                // The shown caller ignores Result after ShowDialog returns.
                Result = result;
                Close();
            }
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!CanClose())
                e.Cancel = true;
        }
    }
}
