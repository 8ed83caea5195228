/*
 * Ribbon tab that loads its XAML layout; its Loaded handler collapses the position button of the
 * embedded current-position group.
 */
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  using System.Windows;

  public partial class BeamInternalForcesTab
  {
    public BeamInternalForcesTab()
    {
      this.InitializeComponent();
    }

    private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
    {
      // Collapsed, unlike Hidden, also removes the button's layout space.
      this.currentPositionGroup.PositionButton.Visibility = Visibility.Collapsed;
    }
  }
}
