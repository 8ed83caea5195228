/*
 * Ribbon group whose constructor only loads its XAML layout.
 */
namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  public partial class LoadSettingGroup
  {
    public LoadSettingGroup()
    {
      this.InitializeComponent();
    }
  }
}
