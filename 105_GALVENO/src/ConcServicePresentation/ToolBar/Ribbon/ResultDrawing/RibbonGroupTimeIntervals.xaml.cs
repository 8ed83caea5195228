/*
 * Partial code-behind for a Fluent ribbon group box; the constructor loads the group's
 * XAML-declared controls through InitializeComponent before use.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupTimeIntervals.xaml
  /// </summary>
  public partial class RibbonGroupTimeIntervals : Fluent.RibbonGroupBox
  {
    public RibbonGroupTimeIntervals()
    {
      InitializeComponent();
    }
  }
}
