/*
 * Partial code-behind for a Fluent ribbon group box; InitializeComponent in the constructor
 * instantiates the content declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupStrain.xaml
  /// </summary>
  public partial class RibbonGroupStrain : Fluent.RibbonGroupBox
  {
    public RibbonGroupStrain()
    {
      InitializeComponent();
    }
  }
}
