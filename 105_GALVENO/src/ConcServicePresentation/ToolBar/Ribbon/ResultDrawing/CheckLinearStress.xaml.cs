/*
 * Ribbon tab for the linear stress check; UpdateVisibility leaves its own controls alone and only
 * has the SingleCheckViewModel in DataContext refresh the ribbon and buttons.
 */
using Fluent;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckLinearStress : RibbonTabItem, IUpdateVisibility
  {
    public CheckLinearStress()
    {
      this.InitializeComponent();
    }

    public void UpdateVisibility()
    {
      (this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
    }
  }
}
