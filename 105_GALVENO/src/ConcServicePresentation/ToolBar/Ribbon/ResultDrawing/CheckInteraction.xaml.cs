/*
 * Ribbon tab for the interaction check that hides its shear code settings group for one design
 * code. UpdateVisibility reads the project's code from the SingleCheckViewModel in DataContext,
 * then lets the view model refresh the ribbon.
 */
using CI.DataModel;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Setup;
using Fluent;
using SingleCheckProject = GALVENO.Concrete.SingleCheckProject;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckInteraction : RibbonTabItem, IUpdateVisibility
  {
    public CheckInteraction()
    {
      this.InitializeComponent();
    }

    public void UpdateVisibility()
    {
      SingleCheckViewModel dataContext = this.DataContext as SingleCheckViewModel;
      // Only CountryCode.aus1684 collapses the group, and every other code shows it.
      this.RibbonGroupCodeSettingsShear.Visibility = dataContext.Project.ProjectData.Code != CountryCode.aus1684 ? Visibility.Visible : Visibility.Collapsed;
      dataContext.UpdateRibbonAndButtons();
    }
  }
}
