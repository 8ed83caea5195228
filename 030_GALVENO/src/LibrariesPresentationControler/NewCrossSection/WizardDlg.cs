/*
 * A wizard-style dialog window that shows one page content control at a time and moves between
 * pages with Prev, Next and Finish buttons, or shows only an OK button. Every page move goes
 * through ActualPage, which first raises ChangePageEvent so a handler can cancel it; only an
 * uncancelled move stores the new page and refreshes which buttons are enabled. Finish on the last
 * page raises the event once more with PagesCount as the target and, unless cancelled, closes with
 * DialogResult true. PagesCount should be set before paging, because button states are derived
 * from it.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.BaseControlsWpf;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Interakční logika pro WizardDlg.xaml
    /// </summary>
    public partial class WizardDlg : Window
    {
        #region Property
        /// <summary>
        /// Základní úložiště kontejnerů
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty =
                GALVENO.UI.Common.WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(WizardDlg),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Vrací a nastavuje základní úložiště kontejnerů
        /// </summary>
        public IContainerStorage ContainerStorage
        {
            get { return (IContainerStorage)GetValue(ContainerStorageProperty); }
            set { SetValue(ContainerStorageProperty, value); }
        }

        /// <summary>
        /// Zakladani nove profily
        /// </summary>
        public static readonly DependencyProperty LibraryControllerProperty =
                GALVENO.UI.Common.WpfModelItemHelper.LibraryControllerProperty.AddOwner(typeof(WizardDlg),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Vrací a nastavuje zakladani nove profily.
        /// </summary>
        public ILibraryController LibraryController
        {
            get { return (ILibraryController)GetValue(LibraryControllerProperty); }
            set { SetValue(LibraryControllerProperty, value); }
        }
        #endregion
        public delegate void ChangePageEventHandler(object sender, ChangePageEventArg e);

        /// <summary>
        /// NewPageNumber is the requested target page; Cancel starts false and a ChangePageEvent
        /// handler sets it to true to veto the move.
        /// </summary>
        public class ChangePageEventArg
        {
            public int NewPageNumber;
            public bool Cancel;

            public ChangePageEventArg(int newPage)
            {
                NewPageNumber = newPage;
            }
        }

        public enum WizardDlgType
        {
            WithArrows,
            OkCancel,
        }

        public WizardDlg(string title, WizardDlgType type)
        {
            InitializeComponent();
            Title = title;
            // This must run after InitializeComponent, because the WizardType setter changes the
            // visibility of buttons created there.
            this.WizardType = type;
        }

        WizardDlgType wizardType;

        private WizardDlgType WizardType
        {
            get { return wizardType; }
            set
            {
                this.wizardType = value;
                // WithArrows shows Prev, Next and Finish and hides OK; OkCancel does the reverse.
                if (wizardType == WizardDlgType.WithArrows)
                {
                    btnOK.Visibility = System.Windows.Visibility.Collapsed;
                    btnNext.Visibility = System.Windows.Visibility.Visible;
                    btnPrev.Visibility = System.Windows.Visibility.Visible;
                    btnFinish.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                     btnOK.Visibility = System.Windows.Visibility.Visible;
                    btnNext.Visibility = System.Windows.Visibility.Collapsed;
                    btnPrev.Visibility = System.Windows.Visibility.Collapsed;
                    btnFinish.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        int actualPage;

        /// <summary>
        /// Until this is first set, actualPage is 0 and UpdateButtonsState has not run.
        /// </summary>
        public int ActualPage
        {
            get { return actualPage; }
            set
            {
                // The value is not clamped here, so keeping the page in range is left to a handler
                // that sets Cancel.
                ChangePageEventArg eArg = new ChangePageEventArg(value);
                OnPageChanged(eArg);

                // If a handler cancels, both the stored page and the button states stay as they
                // were.
                if (eArg.Cancel == false)
                {
                    this.actualPage = value;
                    UpdateButtonsState();
                }
            }
        }

        public int PagesCount
        {
            get;
            set;
        }

        public event ChangePageEventHandler ChangePageEvent;

        private void OnPageChanged(ChangePageEventArg e)
        {
            if (this.ChangePageEvent != null)
            {
                this.ChangePageEvent(this, e);
            }
        }

        /// <summary>
        /// This steps forward exactly like the Next button, through the cancellable ActualPage
        /// setter.
        /// </summary>
        public void NextPage(object arg)
        {
            int actualPage = ActualPage;
            ActualPage = actualPage + 1;
        }

        /// <summary>
        /// This returns true for every page.
        /// </summary>
        public bool CanNextPage(object arg)
        {
          return true;
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            int actualPage = ActualPage;
            ActualPage = actualPage - 1;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            int actualPage = ActualPage;
            ActualPage = actualPage + 1;
        }

        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            // For example, with PagesCount 3, page 2 finishes the dialog, while page 0 just
            // advances to page 1.
            if (ActualPage >= PagesCount - 1)
            {
                // The target passed here is PagesCount, one past the last page, so handlers can
                // tell a finish apart from an ordinary page move.
                ChangePageEventArg arg = new ChangePageEventArg(PagesCount);
                OnPageChanged(arg);

                if (arg.Cancel == true)
                    return;

                // Setting DialogResult ends the dialog when it was opened with ShowDialog.
                this.DialogResult = true;

                Close();
            }
            else
            {
                int actualPage = ActualPage;
                ActualPage = actualPage + 1;
            }
        }

        public void SetActualPageContent(UserControl content)
        {
            Content1.Content = content;
        }

        /// <summary>
        /// For example, with PagesCount 3, page 0 enables only Next, page 1 enables Prev and Next,
        /// and page 2 enables Prev and Finish.
        /// </summary>
        private void UpdateButtonsState()
        {

            btnFinish.IsEnabled = false;
            btnPrev.IsEnabled = false;
            btnNext.IsEnabled = false;

            if (ActualPage < PagesCount - 1)
            {
                btnNext.IsEnabled = true;
            }

            if (ActualPage > 0)
            {
                btnPrev.IsEnabled = true;
            }

            // With PagesCount 0 or 1, page 0 already satisfies this test, so only Finish is
            // enabled.
            if (ActualPage >= PagesCount - 1)
            {
                btnFinish.IsEnabled = true;
            }
        }

    }
}
