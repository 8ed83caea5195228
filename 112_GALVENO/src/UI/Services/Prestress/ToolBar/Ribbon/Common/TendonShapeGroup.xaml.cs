using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for TendonShapeGroup.xaml
  /// </summary>
  public partial class TendonShapeGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TendonShapeGroup()
    {
      // Builds the controls declared in TendonShapeGroup.xaml; call it first.
      InitializeComponent();
    }

  }
}
