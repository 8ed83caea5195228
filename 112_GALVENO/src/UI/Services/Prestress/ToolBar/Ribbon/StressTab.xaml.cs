/*
 * Ribbon tab that only loads its XAML layout; its Loaded handler has no body, so loading changes
 * nothing.
 */
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  /// <summary>
  /// Interaction logic for StressTab.xaml.
  /// </summary>
  public partial class StressTab
  {
    public StressTab()
    {
      this.InitializeComponent();
    }

    private void RibbonTabItem_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
    }
  }
}
