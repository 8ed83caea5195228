/*
 * Sets which buttons of the reinforced cross-section ribbon tab are visible and enabled, reading
 * the SingleCheckViewModel held in DataContext. UpdateVisibility disables copying reinforcement
 * for two-way slab sections. It hides the 2D cross-section button when the 2D check fails or the
 * project code is TR, and lets the group's own UpdateVisibility apply the modeler's rules. Editing
 * and printing are enabled for opposite report types, and the view model's UpdateRibbonAndButtons
 * runs last.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Eurocode;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Interfaces;
using Prism.Commands;
using System.Windows;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General.Commands;
using Fluent;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.Calculation.Command;
using GALVENO.Concrete;
using GALVENO.Concrete.ControlLibraryWpf.Controls;
using GALVENO.UI.Services.Concrete.CrossSection;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
  public partial class ReinforcedCrossSections : RibbonTabItem, IUpdateVisibility
  {
    public ReinforcedCrossSections()
    {
      InitializeComponent();
    }

    public void UpdateVisibility()
    {
      // DataContext must be a SingleCheckViewModel; otherwise the cast yields null and the first
      // member access throws.
      var viewModel = (this.DataContext as SingleCheckViewModel);

      //2D
      bool IsTR = viewModel.Project.ProjectData.Code == CI.DataModel.CountryCode.TR;

      if (viewModel.SelectedCheckSection != null && viewModel.SelectedCheckSection.ReinfSection != null)
      {
        this.reinfSection.copyReinforcement.IsEnabled = !viewModel.SelectedCheckSection.ReinfSection.TwoWaySlabSection();
      }
      // The group's UpdateVisibility below may show the 2D button again; a TR project's is
      // collapsed once more after it.
      if (!Protection2D() || IsTR)
      {
        reinfSection.newCss2D.Visibility = Visibility.Collapsed;
      }

      reinfSection.UpdateVisibility(viewModel.Project.RcsModeler);
      if (IsTR)
      {
        reinfSection.newCss2D.Visibility = Visibility.Collapsed;
      }

      bool isProjectReport = viewModel.Project.ResultPresentationSetting.ActualReportType == ActualReportType.Project;
      this.reinfSection.IsEnabled = isProjectReport;
      // Only one of the two groups is enabled at a time: editing for the Project report type,
      // printing for any other.
      printGroup.IsEnabled = viewModel.Project.ResultPresentationSetting.ActualReportType != ActualReportType.Project;
      (this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
    }

    private bool Protection2D()
    {
      return (this.DataContext as SingleCheckViewModel).Protection2D();
    }
  }
}
