/*
 * Code-behind for a Fluent ribbon group box whose controls come from XAML loaded by
 * InitializeComponent at construction.
 */
using System.Windows;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupResultantForces.xaml
  /// </summary>
  public partial class RibbonGroupResultantForces : RibbonGroupBox
  {
    public RibbonGroupResultantForces()
    {
      InitializeComponent();
    }
  }

}
