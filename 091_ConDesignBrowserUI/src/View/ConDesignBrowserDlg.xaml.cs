/*
 * Code-behind for the proposer dialog. The OK and Cancel buttons log the click and go through
 * Close(bool), which records Result only if CanClose permits closing. CanClose handles a typology
 * selection that is still in progress by first running the cancel command. It then allows closing
 * only if the selection command can execute afterwards. OnClosing applies the same check to every
 * other way of closing. The window is kept topmost from load until it is deactivated.
 */
using ConDesignBrowserUI.ViewModel;
using PrideZa.Diagnostics;
using System;
using System.ComponentModel;
using System.Windows;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for ConDesignBrowserDlg.xaml
    /// </summary>
    public partial class ConDesignBrowserDlg
    {
        static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.proposedlg", LoggerCreationOptions.Shared);

        /// <summary>
        /// Constructor
        /// </summary>
        public ConDesignBrowserDlg()
        {
            InitializeComponent();
            // A close that does not come from the OK button leaves Result false, so the caller
            // treats it as cancelled.
            Result = false;
        }

        public bool Result { get; set; }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("Apply template to the whole typology", "button"), "Connection design proposer");
            Close(true);
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("Cancel", "button"), "Connection design proposer");
            Close(false);
        }

        private bool CanClose()
        {
            var vm = DataContext as ConDesignBrowserDlgVM;
            // Closing is always allowed when there is no matching view model or no typology
            // selection.
            if (vm != null && vm.FilterBar.TypologySelection != null)
            {
                if (vm.FilterBar.TypologySelection.SelectionInProgress)
                {
                    if (vm.FilterBar.TypologySelection.CancelSelectionCommand.CanExecute(null))
                        vm.FilterBar.TypologySelection.CancelSelectionCommand.Execute(null);
                    // For example, if cancellation leaves SelectionCommand unable to execute, this
                    // returns false, and both Close(bool) and OnClosing keep the window open.
                    return vm.FilterBar.TypologySelection.SelectionCommand.CanExecute(null);
                }
            }
            return true;
        }

        private void Close(bool result)
        {
            if (CanClose())
            {
                // Result is set before Close(), so it is already final when Closing and Closed
                // handlers read it.
                Result = result;
                Close();
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (!CanClose())
                e.Cancel = true;
        }


        private void MetroWindow_Deactivated(object sender, EventArgs e)
        {
            // Dropping Topmost on deactivation lets other applications' windows come in front of
            // the dialog.
            Topmost = false;
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Topmost = true;
        }


    }
}
