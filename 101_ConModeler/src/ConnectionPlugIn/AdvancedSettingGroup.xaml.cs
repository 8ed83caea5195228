/*
 * Code-behind for a WPF control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;

using SyneLin.Common;
using SyneLin.WsLib;
namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for AdvancedSettingGroup.xaml
    /// </summary>
    public partial class AdvancedSettingGroup
    {
        public AdvancedSettingGroup()
        {
            InitializeComponent();
        }
    }
}
