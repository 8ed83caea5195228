/*
 * Ribbon tab for the all-in-one capacity check, whose UpdateVisibility shows or hides groups for
 * the selected section. It needs a SingleCheckViewModel with a selected section as DataContext. It
 * reads that member's concrete data and the project's result presentation setting, then lets the
 * view model refresh the rest of the ribbon.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.LongTerm;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Setup;
using Fluent;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckCapacityAllInOne : RibbonTabItem, IUpdateVisibility
  {
    public CheckCapacityAllInOne()
    {
      this.InitializeComponent();
    }

    public SetupPresenter Setup
    {
      set => this.DataContext = (object) value;
    }

    public void UpdateVisibility()
    {
      SingleCheckViewModel dataContext = this.DataContext as SingleCheckViewModel;
      IConcreteMemberData memberData = ((IMemberAttributes) dataContext.SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
      // The slab angle group appears only for members of type SLAB and is collapsed for every
      // other member type.
      RibbonGroupSlabCheckAngles.Visibility = memberData.MemberType == MemberType.SLAB ? Visibility.Visible : Visibility.Collapsed;
      // This is the inverse of DrawEccDiagram: true collapses cuts and false shows it.
      this.cuts.Visibility = dataContext.Project.ResultPresentationSetting.DrawEccDiagram ? Visibility.Collapsed : Visibility.Visible;
      dataContext.UpdateRibbonAndButtons();
    }
  }
}
