/*
 * Partial code-behind for a Fluent ribbon group box; construction runs InitializeComponent, which
 * loads the controls declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupResultsLabel.xaml
  /// </summary>
  public partial class RibbonGroupResultsLabel : Fluent.RibbonGroupBox
  {
    public RibbonGroupResultsLabel()
    {
      InitializeComponent();
    }
  }
}
