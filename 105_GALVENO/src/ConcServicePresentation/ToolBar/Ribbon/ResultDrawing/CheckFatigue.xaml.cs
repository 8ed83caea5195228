/*
 * Ribbon tab for the fatigue check, whose UpdateVisibility changes none of its own controls and
 * only asks the SingleCheckViewModel in DataContext to refresh the ribbon and buttons.
 */
using Fluent;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Setup;
using SingleCheckProject = GALVENO.Concrete.SingleCheckProject;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckFatigue : RibbonTabItem, IUpdateVisibility
  {
    public CheckFatigue()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// DataContext must hold a SingleCheckViewModel when this is called.
    /// </summary>
    public void UpdateVisibility()
    {
      (this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
    }
  }
}
