using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for ViewBeamGroup.xaml
  /// </summary>
  public partial class ViewBeamGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ViewBeamGroup()
    {
      // Builds the controls declared in ViewBeamGroup.xaml; call it first.
      InitializeComponent();
    }
  }
}
