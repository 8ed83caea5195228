using System.Windows;
using System.Windows.Controls;
using GALVENO.StructuralElements.ResultBeam;
using GALVENO.PresentationSetupTypes;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for ViewCssDimLinesGroup.xaml
  /// </summary>
  public partial class ViewCssDimLinesGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ViewCssDimLinesGroup()
    {
      // Builds the controls declared in ViewCssDimLinesGroup.xaml; call it before using named
      // controls.
      InitializeComponent();
    }
  }
}
