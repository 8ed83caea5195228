/*
 * Code-behind for the lateral shear ribbon tab, which only loads its XAML.
 */
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckLateralShear : RibbonTabItem
  {
    public CheckLateralShear()
    {
      this.InitializeComponent();
    }
  }
}
