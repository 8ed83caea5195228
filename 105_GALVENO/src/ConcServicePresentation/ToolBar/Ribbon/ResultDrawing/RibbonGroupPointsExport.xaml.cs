/*
 * Code-behind for a Fluent ribbon group box; its constructor loads the group's content from the
 * paired XAML markup.
 */
using System.Windows;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupPointsExport.xaml
  /// </summary>
  public partial class RibbonGroupPointsExport : RibbonGroupBox
  {
    public RibbonGroupPointsExport()
    {
      InitializeComponent();
    }
  }
}
