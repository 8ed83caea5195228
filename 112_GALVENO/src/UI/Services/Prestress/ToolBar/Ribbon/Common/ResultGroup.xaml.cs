using System.Windows;
using System.Windows.Controls;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for ResultGroup.xaml
  /// </summary>
  public partial class ResultGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ResultGroup()
    {
      // Builds the controls declared in ResultGroup.xaml; call it first.
      InitializeComponent();
    }
  }
}
