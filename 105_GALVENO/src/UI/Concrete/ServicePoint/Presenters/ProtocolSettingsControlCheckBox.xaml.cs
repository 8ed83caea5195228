/*
 * Drives a panel of checkboxes for a DocumentSetting. Check and uncheck events call the setting's
 * SomePropertyChanged. The select-all and unselect-all buttons set eight named checkboxes
 * together, and they act only when the DataContext is a DocumentSetting.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters;

/// <summary>
/// Interaction logic for ProtocolSettingsControlCheckBox.xaml
/// </summary>
public partial class ProtocolSettingsControlCheckBox : ObjectPresentationControl
{
    public ProtocolSettingsControlCheckBox()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Runs when a box is checked and calls SomePropertyChanged on the DocumentSetting in the
    /// sender's DataContext.
    /// </summary>
    private void UserControl_Checked(object sender, RoutedEventArgs e)
    {
        if (sender is ProtocolSettingsControlCheckBox)
        {
            (((ProtocolSettingsControlCheckBox)sender).DataContext as Services.Concrete.DocumentSetting).SomePropertyChanged();
        }
        
    }

    /// <summary>
    /// This handler first tests that the DataContext is a non-null DocumentSetting before it calls
    /// SomePropertyChanged.
    /// </summary>
    private void UserControl_Unchecked(object sender, RoutedEventArgs e)
    {
        if (sender is ProtocolSettingsControlCheckBox && ((ProtocolSettingsControlCheckBox)sender).DataContext != null && ((ProtocolSettingsControlCheckBox)sender).DataContext is Services.Concrete.DocumentSetting)
        {
        (((ProtocolSettingsControlCheckBox)sender).DataContext as Services.Concrete.DocumentSetting).SomePropertyChanged();
        }
        
    }
    /// <summary>
    /// Setting IsChecked in code raises a box's Checked event just as a click would. Any handlers
    /// on these boxes therefore run once for each box whose state actually changes.
    /// </summary>
    private void SelectAll_Click(object sender, RoutedEventArgs e)
    {
        if (this.DataContext is Services.Concrete.DocumentSetting)
        {
            this.chTableContentEx.IsChecked = true;
            this.chProjectDataEx.IsChecked = true;
            this.chSectionListEx.IsChecked = true;
            this.chCodeSettingEx.IsChecked = true;
            this.chMemberListEx.IsChecked = true;
            this.chReinfSectListEx.IsChecked = true;
            this.chMaterialListEx.IsChecked = true;
            this.chCodeSettingEx2.IsChecked = true;
        }

    }

    /// <summary>
    /// Same as select-all but clears the boxes; a box that is already unchecked raises no Unchecked
    /// event.
    /// </summary>
    private void UnSelectAll_Click(object sender, RoutedEventArgs e)
    {
        if (this.DataContext is Services.Concrete.DocumentSetting)
        {
            this.chTableContentEx.IsChecked = false;
            this.chProjectDataEx.IsChecked = false;
            this.chSectionListEx.IsChecked = false;
            this.chCodeSettingEx.IsChecked = false;
            this.chMemberListEx.IsChecked = false;
            this.chReinfSectListEx.IsChecked = false;
            this.chMaterialListEx.IsChecked = false;
            this.chCodeSettingEx2.IsChecked = false;
        }
    }
}
