/*
 * Drives the visibility and enabled state of the Sections ribbon tab from the SingleCheckViewModel
 * in DataContext. UpdateVisibility first marks every managed button visible. It then collapses
 * buttons by the view model's 1D, 2D and staging checks, by a TR project code and by a flag in
 * CI.Common.DE data. After that, the stand-alone setting decides whole groups and the
 * reinforced-section group applies its own rules. Enabled states follow the report type, and the
 * method ends with NotifyPrintEnabled and UpdateRibbonAndButtons.
 */
using GALVENO.Concrete;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Concrete.Eurocode;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Interfaces;
using Prism.Commands;
using System;
using System.Linq;
using System.Windows;
using CI.Common.Logging;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General.Commands;
using CI.Math;
using GALVENO.UI.Presenters.ToolbarButtons;
using Fluent;
using CI.Common.Logging.Sentry;
using GALVENO.UI;
using PrideZa.License;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
  public partial class Sections : RibbonTabItem, IUpdateVisibility
  {
    public Sections()
    {
      InitializeComponent();
    }

    public void UpdateVisibility()
    {
      // DataContext must be a SingleCheckViewModel, or the null from the cast throws on first use.
      // The Visible assignments that follow reset every button, so one collapsed by an earlier
      // call reappears once its condition no longer holds.
      var viewModel = (this.DataContext as SingleCheckViewModel);
      //beams
      this.newSet.newBeam.Visibility = Visibility.Visible;
      this.newSet.newColumn.Visibility = Visibility.Visible;
      this.newSet.newSlab.Visibility = Visibility.Visible;
      this.newSet.newSlabTwoWay.Visibility = Visibility.Visible;
      this.newSet.newSlabTwoWayShellWall.Visibility = Visibility.Visible;
      this.newSet.newSlabTwoWayPlate.Visibility = Visibility.Visible;
      this.newSet.newSlabTwoWayWall.Visibility = Visibility.Visible;
      this.newSet.newSlabTwoWayDeepBeam.Visibility = Visibility.Visible;

      this.SectionElement.newPosition1D.Visibility = Visibility.Visible;
      this.SectionElement.newStagedPosition1D.Visibility = Visibility.Visible;
      this.SectionElement.newPositionSlab2.Visibility = Visibility.Visible;

      this.memberGroup.newMember1D.Visibility = Visibility.Visible;
      this.memberGroup.newMember2D2.Visibility = Visibility.Visible;

      this.reinfSection.newCss2D.Visibility = Visibility.Visible;

      this.Import.Visibility = Visibility.Visible;

      // The staged 1D position button is not covered here; it has its own check further down.
      if (!Protection1D())
      {
        this.newSet.newBeam.Visibility = Visibility.Collapsed;
        this.newSet.newColumn.Visibility = Visibility.Collapsed;
        this.newSet.newSlab.Visibility = Visibility.Collapsed;
        this.memberGroup.newMember1D.Visibility = Visibility.Collapsed;

        this.SectionElement.newPosition1D.Visibility = Visibility.Collapsed;
      }

      // With no selected section or no reinforcement, the copy button keeps its previous enabled
      // state.
      if (viewModel.SelectedCheckSection != null && viewModel.SelectedCheckSection.ReinfSection != null)
      {
        this.reinfSection.copyReinforcement.IsEnabled = !viewModel.SelectedCheckSection.ReinfSection.TwoWaySlabSection();
      }

      //2D
      bool IsTR = viewModel.Project.ProjectData.Code == CI.DataModel.CountryCode.TR;

      // This covers every 2D entry point, including the reinforced-section 2D button that the
      // group update below may show again.
      if (!Protection2D() || IsTR)
      {
        this.newSet.newSlabTwoWay.Visibility = Visibility.Collapsed;
        this.newSet.newSlabTwoWayShellWall.Visibility = Visibility.Collapsed;
        this.newSet.newSlabTwoWayPlate.Visibility = Visibility.Collapsed;
        this.newSet.newSlabTwoWayWall.Visibility = Visibility.Collapsed;
        this.newSet.newSlabTwoWayDeepBeam.Visibility = Visibility.Collapsed;
        this.memberGroup.newMember2D2.Visibility = Visibility.Collapsed;
        this.SectionElement.newPositionSlab2.Visibility = Visibility.Collapsed;
        this.reinfSection.newCss2D.Visibility = Visibility.Collapsed;
      }
      else
      {
        object o;
        bool result = CI.Common.DE.Instance.Data.TryGetValue((int) CI.Common.DEKeys.DEK_FULL_PROTECTION_2D_OFF, out o);
        // Unboxing requires the stored value to be a uint. Any nonzero value hides four two-way
        // slab buttons, while the plate, 2D member and 2D position buttons stay.
        if (o != null && (uint) o > 0)
        {
          this.newSet.newSlabTwoWay.Visibility = Visibility.Collapsed;
          this.newSet.newSlabTwoWayShellWall.Visibility = Visibility.Collapsed;
          this.newSet.newSlabTwoWayWall.Visibility = Visibility.Collapsed;
          this.newSet.newSlabTwoWayDeepBeam.Visibility = Visibility.Collapsed;
        }
      }

      if (!ProtectionStage() || IsTR) {
        this.SectionElement.newStagedPosition1D.Visibility = Visibility.Collapsed;
      }
      // The same key is read again for Import; the stand-alone assignment further down replaces
      // this visibility.
      object disableImportEc;
      CI.Common.DE.Instance.Data.TryGetValue((int) CI.Common.DEKeys.DEK_FULL_PROTECTION_2D_OFF, out disableImportEc);
      if (disableImportEc != null && (uint) disableImportEc > 0)
        this.Import.Visibility = Visibility.Collapsed;

      var allSections = viewModel.Project.ContainerStorage.GetContainer<ISingleCheckSection>();

      // Shown only when the modeler offers TaperedSections and at least one section lies in a
      // tapered zone; a modeler with that functionality but only plain sections keeps it
      // collapsed.
      SectionElement.explodeTapered.Visibility = viewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.TaperedSections)
        && allSections.Where(s => s is StandardSectionInTaperedZone || s is StagedSectionInTaperedZone).Count() > 0
        ? Visibility.Visible : Visibility.Collapsed;

      Import.Visibility = viewModel.IsStandAloneRCSVisibility;

      // A collapsed group hides its buttons whatever visibility they were given above.
      newSet.Visibility = viewModel.IsStandAloneRCSVisibility;
      SectionElement.Visibility = viewModel.IsStandAloneRCSVisibility;
      Extreme.Visibility = viewModel.IsStandAloneRCSVisibility;
      memberGroup.Visibility = viewModel.IsStandAloneRCSVisibility;

      // The group may show the 2D button again, so the TR collapse has to follow this call.
      reinfSection.UpdateVisibility(viewModel.Project.RcsModeler);
      if (IsTR)
        this.reinfSection.newCss2D.Visibility = Visibility.Collapsed;

      this.Extreme.newExtremFromTable.IsEnabled = (viewModel.SelectedSingleCheckSection is StandardSectionExtreme || viewModel.SelectedSingleCheckSection is StandardSlabExtreme);
      
      bool isProjectReport = viewModel.Project.ResultPresentationSetting.ActualReportType == ActualReportType.Project;

      // Editing groups are enabled only for the Project report type and the print group only for
      // other types, so the two are never enabled together.
      this.Import.IsEnabled = isProjectReport;
      this.newSet.IsEnabled = isProjectReport;
      this.SectionElement.IsEnabled = isProjectReport;
      this.Extreme.IsEnabled = isProjectReport;
      this.memberGroup.IsEnabled = isProjectReport;
      this.reinfSection.IsEnabled = isProjectReport;
      // The three report-all buttons stay disabled while the rebuild button is enabled.
      this.ReportGroup.reportAllBrief.IsEnabled = !viewModel.RebuildRibbonButtonEnabled;
      this.ReportGroup.reportAllSumary.IsEnabled = !viewModel.RebuildRibbonButtonEnabled;
      this.ReportGroup.reportAllDetailed.IsEnabled = !viewModel.RebuildRibbonButtonEnabled;
      printGroup.IsEnabled = viewModel.Project.ResultPresentationSetting.ActualReportType != ActualReportType.Project;
      (this.DataContext as SingleCheckViewModel).NotifyPrintEnabled();

      // Placed after the stand-alone assignment so that a TR project's Import button stays hidden
      // whatever that setting is.
      if (IsTR)
      {
        this.Import.Visibility = Visibility.Collapsed;
      }

      (this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
    }

    private bool Protection1D()
    {
      return (this.DataContext as SingleCheckViewModel).Protection1D();
    }

    private bool Protection2D()
    {
      return (this.DataContext as SingleCheckViewModel).Protection2D();
    }

    private bool ProtectionStage()
    {
      return (this.DataContext as SingleCheckViewModel).ProtectionStage();
    }
  }
}
