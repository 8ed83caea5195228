using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for ModelerGroup.xaml
  /// </summary>
  public partial class ModelerGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ModelerGroup()
    {
      // Builds the controls declared in ModelerGroup.xaml; call it first.
      InitializeComponent();
    }

  }
}
