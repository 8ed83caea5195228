/*
 * Ribbon group that loads its XAML, then makes its point-load and line-load controls visible.
 */
using System.Windows;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  public partial class LoadViewGroup
  {
    public LoadViewGroup()
    {
      this.InitializeComponent();
      // Runs after InitializeComponent, so it overrides any visibility set in the markup.
      this.pointLoad.Visibility = this.lineLoad.Visibility = Visibility.Visible;
    }
  }
}
