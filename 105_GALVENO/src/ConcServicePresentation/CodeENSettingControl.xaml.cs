/*
 * Lets the user pick a national annex from a context menu on NAButton and writes the choice into
 * the ProjectDataConcreteEC2ViewModel held in DataContext. Clicking the button opens the menu
 * below it and raises a flag, so further clicks do not reopen it. Each annex item stores its code,
 * clears the loaded XML setup, then closes the menu and lowers the flag. The menu's Closed event
 * lowers the flag as well, so dismissing the menu without choosing leaves the state consistent. On
 * load, the annex panel and its label are shown or collapsed from NAButtonVisible.
 */
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.ConcServicePresentation.Presenters.RcsModelerPresentation;
using GALVENO.Services.Setup;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Interaction logic for CodeENSettingControl.xaml
    /// </summary>
    public partial class CodeENSettingControl : ObjectPresentationControl
    {
        /// <summary>
        /// Set only by NAButtonClick and cleared only by CloseContextMenu, whether from an item
        /// click or from the menu's Closed event.
        /// </summary>
        bool contexMenuOpened = false;

        #region constructor

        public CodeENSettingControl()
        {
            InitializeComponent();

            // Requires the XAML to give NAButton a ContextMenu before this line runs, because the
            // subscription dereferences it directly.
            this.NAButton.ContextMenu.Closed += ContextMenuClosed;
        }
        #endregion


        private void NAButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.NAButton.ContextMenu != null)
            {
                if (!this.contexMenuOpened)
                {
                    // The placement is set both on the menu and through ContextMenuService on the
                    // button, so the menu drops below the button rather than at the mouse
                    // position.
                    this.NAButton.ContextMenu.PlacementTarget = this.NAButton;
                    this.NAButton.ContextMenu.Placement = PlacementMode.Bottom;
                    ContextMenuService.SetPlacement(this.NAButton, PlacementMode.Bottom);
                    this.NAButton.ContextMenu.IsOpen = true;
                    this.contexMenuOpened = true;
                }
            }
            // Marked handled even when the menu is already open, so a repeated click stops here
            // and does not bubble further.
            e.Handled = true;
        }

        /// <summary>
        /// Closed fires however the menu closes, including after CloseContextMenu sets IsOpen to
        /// false; clearing the flag a second time does no harm.
        /// </summary>
        private void ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            CloseContextMenu(e);
        }

        private void NAENStandardClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.ENStandard);

            CloseContextMenu(e);
        }
        private void NACSNClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.CSN);

            CloseContextMenu(e);
        }
        private void NASingaporeClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.Singapore);

            CloseContextMenu(e);
        }

        private void NASTNClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.STN);

            CloseContextMenu(e);
        }

        private void NANENClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.NEN);

            CloseContextMenu(e);
        }

        private void NAAUSTRIAClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.AUSTRIA);

            CloseContextMenu(e);
        }

        private void NABELClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.BEL);

            CloseContextMenu(e);
        }

        private void NADINClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.DIN);

            CloseContextMenu(e);
        }

        private void NAPNClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.PN);

            CloseContextMenu(e);
        }

        private void NAUNITEDKINGDOMClick(object sender, RoutedEventArgs e)
        {
            SetNaAfterSelection(NationalAnnexCode.UNITEDKINGDOM);

            CloseContextMenu(e);
        }

        /// <summary>
        /// Each line casts DataContext with as, so a view model of any other type gives a null
        /// reference here. Setting XMLSetupElement to null and UserLoadedSetup to false drops the
        /// user-loaded setup along with the old annex choice.
        /// </summary>
        private void SetNaAfterSelection(GALVENO.Services.Setup.NationalAnnexCode newNACode)
        {
            (this.DataContext as ProjectDataConcreteEC2ViewModel).AnnexCode = newNACode;
            (this.DataContext as ProjectDataConcreteEC2ViewModel).XMLSetupElement = null;
            (this.DataContext as ProjectDataConcreteEC2ViewModel).UserLoadedSetup = false;
        }

        private void CloseContextMenu(RoutedEventArgs e)
        {
            // Handled keeps the item's click from reaching outer handlers.
            e.Handled = true;
            this.NAButton.ContextMenu.IsOpen = false;
            this.contexMenuOpened = false;
        }


        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetNadVisibility();
        }

        /// <summary>
        /// Returns without change when DataContext is null or of another type, leaving the XAML
        /// visibility as it is. This runs only on Loaded, so later changes to NAButtonVisible are
        /// not picked up here.
        /// </summary>
        private void SetNadVisibility()
        {
            if (this.DataContext == null)
            {
                return;
            }

            if (!(this.DataContext is ProjectDataConcreteEC2ViewModel))
            {
                return;
            }

            this.NAStackPanel.Visibility =
                (this.DataContext as ProjectDataConcreteEC2ViewModel).NAButtonVisible ? Visibility.Visible : Visibility.Collapsed;
            this.NAButtonText.Visibility =
                (this.DataContext as ProjectDataConcreteEC2ViewModel).NAButtonVisible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
