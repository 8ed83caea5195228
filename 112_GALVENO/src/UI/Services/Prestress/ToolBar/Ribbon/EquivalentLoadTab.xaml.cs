/*
 * Ribbon tab that loads its XAML layout; its Loaded handler collapses the position button of the
 * current-section group.
 */
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  /// <summary>
  /// Interaction logic for EquivalentLoadTab.xaml.
  /// </summary>
  public partial class EquivalentLoadTab
  {
    public EquivalentLoadTab()
    {
      this.InitializeComponent();
    }

    private void RibbonTabItem_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // Collapsed, unlike Hidden, also removes the button's layout space.
      this.currentSection.PositionButton.Visibility = System.Windows.Visibility.Collapsed;
    }
  }
}
