using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Services.Resbeton.VM.Ribbon;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for SimpleResultGroup.xaml
  /// </summary>
  public partial class SimpleResultGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public SimpleResultGroup()
    {
      // Builds the controls declared in SimpleResultGroup.xaml; call it before touching any named
      // control.
      InitializeComponent();
    }
  }
}
