using System.Windows;
using System.Windows.Controls;
using GALVENO.PrestressUI;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for SettingGroup.xaml
  /// </summary>
  public partial class SettingGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public SettingGroup()
    {
      // Builds the controls declared in SettingGroup.xaml; call it first.
      InitializeComponent();
    }
  }
}
