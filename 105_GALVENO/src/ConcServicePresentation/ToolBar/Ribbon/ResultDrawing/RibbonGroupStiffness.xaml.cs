/*
 * Code-behind for a Fluent ribbon group box whose constructor loads its XAML-defined content via
 * InitializeComponent.
 */
using System.Windows;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupStiffness.xaml
  /// </summary>
  public partial class RibbonGroupStiffness : RibbonGroupBox
  {
    public RibbonGroupStiffness()
    {
      InitializeComponent();
    }
  }
}
