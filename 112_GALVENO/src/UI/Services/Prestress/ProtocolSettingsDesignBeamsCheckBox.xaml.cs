/*
 * Code-behind for a group of report-section check boxes bound to an
 * ITendonDesignerDocumentSetting. Checking or unchecking inside the control calls
 * SomePropertyChanged on that setting, so the setting learns of each change. The select-all and
 * unselect-all buttons set all seven section boxes at once. Each box that changes raises its own
 * Checked or Unchecked event and so passes through the same notification path.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.Services.Prestress;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// ProtocolSettingsDesignBeamsCheckBox.xaml.
    /// </summary>
    public partial class ProtocolSettingsDesignBeamsCheckBox : ObjectPresentationControl
    {
        #region constructor
        public ProtocolSettingsDesignBeamsCheckBox()
        {
            InitializeComponent();
        }
        #endregion

        #region private method
        /// <summary>
        /// The sender is expected to be this control itself, so the setting is read from the
        /// sender's DataContext, not from the original check box.
        /// </summary>
        private void UserControl_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is ProtocolSettingsDesignBeamsCheckBox)
            {
                ((sender as ProtocolSettingsDesignBeamsCheckBox).DataContext as ITendonDesignerDocumentSetting).SomePropertyChanged();
            }
        }

        private void UserControl_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unlike the checked path, this one tests both the type and a non-null DataContext
            // before notifying.
            if (sender is ProtocolSettingsDesignBeamsCheckBox
                && (sender as ProtocolSettingsDesignBeamsCheckBox).DataContext != null
                && (sender as ProtocolSettingsDesignBeamsCheckBox).DataContext is ITendonDesignerDocumentSetting)
            {
                ((sender as ProtocolSettingsDesignBeamsCheckBox).DataContext as ITendonDesignerDocumentSetting).SomePropertyChanged();
            }
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is changed unless a setting is bound, so the boxes never toggle without
            // something to notify.
            if (DataContext is ITendonDesignerDocumentSetting)
            {
                // In WPF, setting IsChecked in code raises Checked only for boxes whose value
                // actually changes; boxes already checked raise nothing.
                chTableContentEx.IsChecked = true;
                chProjectDataEx.IsChecked = true;
                chSummaryEx.IsChecked = true;
                chConstructionStagesEx.IsChecked = true;
                chDesignBeamsListEx.IsChecked = true;
                chTendonsListEx.IsChecked = true;
                chPrestressMatListEx.IsChecked = true;
            }
        }

        private void UnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is ITendonDesignerDocumentSetting)
            {
                chTableContentEx.IsChecked = false;
                chProjectDataEx.IsChecked = false;
                chSummaryEx.IsChecked = false;
                chConstructionStagesEx.IsChecked = false;
                chDesignBeamsListEx.IsChecked = false;
                chTendonsListEx.IsChecked = false;
                chPrestressMatListEx.IsChecked = false;
            }
        }

        #endregion
    }
}
