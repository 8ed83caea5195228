/*
 * Ribbon group whose constructor only loads its XAML layout.
 */
using System.Windows;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
  public partial class LoadImpulseGroup
  {
    public LoadImpulseGroup()
    {
      this.InitializeComponent();
    }
  }
}
