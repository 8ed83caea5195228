/*
 * Ribbon group whose constructor only loads its XAML layout.
 */
namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  public partial class LoadBalancingExtremeGroup
  {
    public LoadBalancingExtremeGroup()
    {
      this.InitializeComponent();
    }
  }
}
