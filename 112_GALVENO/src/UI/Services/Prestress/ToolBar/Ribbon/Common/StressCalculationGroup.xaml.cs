using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for StressCalculationGroup.xaml
  /// </summary>
  public partial class StressCalculationGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public StressCalculationGroup()
    {
      // Builds the controls declared in StressCalculationGroup.xaml; call it first.
      InitializeComponent();
    }
  }
}
