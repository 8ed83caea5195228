/*
 * Code-behind for a Fluent ribbon group box; the constructor only loads its XAML via
 * InitializeComponent, and the class adds no handlers or other logic.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Services.Resbeton.VM.Ribbon;
using GALVENO.PresentationSetupTypes.StrModel;
using GALVENO.StructuralElements;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for ViewStructureGroup.xaml
  /// </summary>
  public partial class ViewStructureGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ViewStructureGroup()
    {
      InitializeComponent();
    }
  }
}
