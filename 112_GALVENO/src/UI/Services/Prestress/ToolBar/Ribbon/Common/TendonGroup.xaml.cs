using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for TendonGroup.xaml
  /// </summary>
  public partial class TendonGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TendonGroup()
    {
      // Builds the controls declared in TendonGroup.xaml; call it first.
      InitializeComponent();
    }

  }
}
