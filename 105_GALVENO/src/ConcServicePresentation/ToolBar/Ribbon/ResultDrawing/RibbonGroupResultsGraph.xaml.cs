/*
 * Partial code-behind for a Fluent ribbon group box; the constructor calls the generated
 * InitializeComponent to build its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupResultsGraph.xaml
  /// </summary>
  public partial class RibbonGroupResultsGraph : Fluent.RibbonGroupBox
  {
    public RibbonGroupResultsGraph()
    {
      InitializeComponent();
    }

  }
}
