using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Services.Resbeton.VM.Ribbon;
using GALVENO.StructuralElements;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for View3DGroup.xaml
  /// </summary>
  public partial class View3DGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public View3DGroup()
    {
      // Builds the controls declared in View3DGroup.xaml; call it before using named controls.
      InitializeComponent();
    }
  }
}
