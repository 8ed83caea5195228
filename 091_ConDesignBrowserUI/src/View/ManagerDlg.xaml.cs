/*
 * Code-behind for the manager dialog. Close(bool) records Result and closes, and the local
 * CanClose check always allows closing. The OnClosing override blocks any close while the view
 * model reports IsBusy. The window is topmost from load until it is deactivated.
 */
using ConDesignBrowserUI.ViewModel;
using SyneLin.Controls;
using PrideZa.Diagnostics;
using System;
using System.ComponentModel;
using System.Windows;

namespace ConDesignBrowserUI.View
{
    /// <summary>
    /// Interaction logic for ManagerDlg.xaml
    /// </summary>
    public partial class ManagerDlg
    {
        static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.managerdlg", LoggerCreationOptions.Shared);

        /// <summary>
        /// Constructor
        /// </summary>
        public ManagerDlg()
        {
            InitializeComponent();
        }

        public bool Result { get; set; }

        private bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// This is still subject to the busy check in the OnClosing override, so Result can be set
        /// while the window stays open.
        /// </summary>
        public void Close(bool result)
        {
            if (CanClose())
            {
                Result = result;
                Close();
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (!CanClose())
                e.Cancel = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // This requires DataContext to be a ManagerDlgVM when closing starts; with a null
            // DataContext, reading IsBusy throws.
            if (((ManagerDlgVM) DataContext).IsBusy)
                e.Cancel = true;

            // The base method is called even when the close is cancelled, so Closing subscribers
            // still run.
            base.OnClosing(e);
        }

        private void ManagerDialog_Deactivated(object sender, EventArgs e)
        {
            Topmost = false;
        }

        private void ManagerDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Topmost = true;
        }
    }
}
