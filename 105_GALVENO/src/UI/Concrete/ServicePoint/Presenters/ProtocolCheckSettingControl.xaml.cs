/*
 * Shows or hides the parts of a check-report settings view to match the SectionCheckReportSetting
 * in its DataContext. Each DataContext change runs SetControlsEnabling, which reads ResultPictures
 * and DetailedResultsInCheck and sets the Visibility of named XAML elements. When pictures are
 * shown, it also points the picture list at the setting's PictureList.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.Presentation2D;
using GALVENO.Services.Concrete;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters;

/// <summary>
/// Interaction logic for ProtocolCheckSettingControl.xaml
/// </summary>
public partial class ProtocolCheckSettingControl : ObjectPresentationControl
{
    public ProtocolCheckSettingControl()
    {
        this.InitializeComponent();
        // Visibility is worked out again only when the DataContext changes, so assigning a new
        // setting object updates the view at once.
        this.DataContextChanged += OnDataContextChanged;
    }

    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ProtocolCheckSettingControl control = sender as ProtocolCheckSettingControl;
        control.SetControlsEnabling();
    }

    private void SetControlsEnabling()
    {
        // Collapsed hides these elements and gives up their layout space, so the picture block
        // takes no room when ResultPictures is false.
        if (!(this.DataContext as SectionCheckReportSetting).ResultPictures)
        {
            pictureHeader.Visibility = Visibility.Collapsed;
            pictureTable.Visibility = Visibility.Collapsed;
            ProtocolCheckSettingPictureList.Visibility = Visibility.Collapsed;
            Line2.Visibility = Visibility.Collapsed;
            Line3.Visibility = Visibility.Collapsed;
        }
        else
        {
            pictureHeader.Visibility = Visibility.Visible;
            pictureTable.Visibility = Visibility.Visible;
            ProtocolCheckSettingPictureList.Visibility = Visibility.Visible;
            Line2.Visibility = Visibility.Visible;
            Line3.Visibility = Visibility.Visible;
            // The list gets PictureList both as its DataContext and, through a Binding with that
            // list as Source, as its ItemsSource, so the rows shown are the current setting's
            // pictures.
            this.ProtocolCheckSettingPictureList.DataContext = (this.DataContext as SectionCheckReportSetting).PictureList;
            Binding bindingItems = new Binding();
            bindingItems.Source = (this.DataContext as SectionCheckReportSetting).PictureList;
            this.ProtocolCheckSettingPictureList.SetBinding(ProtocolCheckSettingPictureList.ItemsSourceProperty, bindingItems);
        }
        // The detailed-results elements are set apart from the picture block, so either section
        // can be visible without the other.
        detailedText.Visibility = (this.DataContext as SectionCheckReportSetting).DetailedResultsInCheck ? Visibility.Visible : Visibility.Collapsed;
        detailed.Visibility = (this.DataContext as SectionCheckReportSetting).DetailedResultsInCheck ? Visibility.Visible : Visibility.Collapsed;
        detailedLine.Visibility = (this.DataContext as SectionCheckReportSetting).DetailedResultsInCheck ? Visibility.Visible : Visibility.Collapsed;
    }
}
