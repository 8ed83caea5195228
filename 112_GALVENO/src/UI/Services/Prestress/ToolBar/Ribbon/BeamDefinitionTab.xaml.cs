/*
 * A Fluent ribbon tab whose XAML-declared groups are adjusted on load, switching which labels and
 * view elements in them show.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Presentation.ToolBar.Ribbon.Common;
using GALVENO.StructModelPresentation.ToolBar.Ribbon.Common;
using GALVENO.ToolBar.Ribbon.Common;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using Fluent;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for BeamDefinitionTab.xaml
    /// </summary>
    public partial class BeamDefinitionTab : Fluent.RibbonTabItem
    {
        public BeamDefinitionTab()
        {
            InitializeComponent();
        }
        private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
        { 
            // The uncoiled-view group drops its tendon-points label and shows the member label
            // instead.
            this.viewUncoiledGroup.labelTendonPoints.Visibility = System.Windows.Visibility.Collapsed;
            this.viewUncoiledGroup.labelMember.Visibility = System.Windows.Visibility.Visible;
            // Collapsed, unlike Hidden, also removes viewCss from layout so the beam view group
            // closes up.
            this.ViewBeamGroup.viewCss.Visibility = System.Windows.Visibility.Collapsed;
            
        }
    }
}
