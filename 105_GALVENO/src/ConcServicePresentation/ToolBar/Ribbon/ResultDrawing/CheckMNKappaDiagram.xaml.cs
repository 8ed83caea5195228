/*
 * Ribbon tab for the MNKappa diagram check, whose UpdateVisibility hands the whole update to the
 * SingleCheckViewModel in DataContext.
 */
using Fluent;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Setup;
using Concrete = GALVENO.Concrete.SingleCheckProject;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckMNKappaDiagram : RibbonTabItem, IUpdateVisibility
  {
    public CheckMNKappaDiagram()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The view model must already be set as DataContext before the ribbon asks for a visibility
    /// update.
    /// </summary>
    public void UpdateVisibility()
    {
      (this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
    }
  }
}
