using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for StressGroup.xaml
  /// </summary>
  public partial class StressGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public StressGroup()
    {
      // Builds the controls declared in StressGroup.xaml; call it first.
      InitializeComponent();
    }
  }
}
