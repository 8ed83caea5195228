/*
 * Code-behind for a WPF UserControl whose constructor only runs InitializeComponent to build the
 * controls declared in its XAML.
 */
using GALVENO.PresenterSetup.Settings;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    /// Interaction logic for AppServiceOneSettingControl.xaml
    /// </summary>
    public partial class AppServiceOneSettingControl : UserControl
    {
        public AppServiceOneSettingControl()
        {
            InitializeComponent();
        }
    }
}
