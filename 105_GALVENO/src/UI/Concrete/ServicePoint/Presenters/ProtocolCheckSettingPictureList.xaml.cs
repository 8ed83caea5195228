/*
 * A ListView whose look comes from its XAML; ProtocolCheckSettingControl sets its DataContext and
 * ItemsSource to a setting's PictureList.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.Presentation2D;
using GALVENO.Services.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters;

/// <summary>
/// Interaction logic for ProtocolCheckSettingPictureList.xaml
/// </summary>
public partial class ProtocolCheckSettingPictureList : ListView
{
    public ProtocolCheckSettingPictureList()
    {
        this.InitializeComponent();
    }
}
