/*
 * Code-behind for a Fluent ribbon group box; construction calls InitializeComponent to create the
 * content its XAML declares.
 */
using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupTypeOfResults.xaml
  /// </summary>
  public partial class RibbonGroupTypeOfResults : Fluent.RibbonGroupBox
  {
    public RibbonGroupTypeOfResults()
    {
      InitializeComponent();
    }
  }
}
