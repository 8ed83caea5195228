/*
 * Ribbon tab for the state of cross-section check; UpdateVisibility touches none of its own
 * controls and only has the SingleCheckViewModel in DataContext refresh the ribbon and buttons.
 */
using Fluent;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckOfStateOfCrossSection : RibbonTabItem, IUpdateVisibility
  {
    public CheckOfStateOfCrossSection()
    {
      this.InitializeComponent();
    }

    public void UpdateVisibility()
    {
      (this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
    }
  }
}
