/*
 * Ribbon tab for the crack check that sets its export buttons and long-term and short-term
 * calculation buttons from the launch command line and the selected section. UpdateVisibility
 * takes the SingleCheckViewModel from DataContext and tests the selected section's type and the
 * process arguments. After setting each button's visibility, it lets the view model refresh the
 * ribbon.
 */
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Setup;
using Fluent;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckCrack : RibbonTabItem, IUpdateVisibility
  {
    public CheckCrack()
    {
      this.InitializeComponent();
    }

    public void UpdateVisibility()
    {
      SingleCheckViewModel dataContext = this.DataContext as SingleCheckViewModel;
      bool isSlabExtreme = dataContext.SelectedSingleCheckSection is StandardSlabExtreme;
      bool isStagedSection = dataContext.SelectedSingleCheckSection is StagedSectionExtreme;
      // XML crack width export shows only if some command-line argument contains the substring
      // /xml anywhere, so an argument such as /xmlout also counts; XML stress limitation export
      // stays collapsed either way.
      if (Environment.GetCommandLineArgs().Any<string>((Func<string, bool>) (x => x.Contains("/xml"))))
      {
        this.export.ExportToXMLStressLimitation.Visibility = Visibility.Collapsed;
        this.export.ExportToXMLCrackWidth.Visibility = Visibility.Visible;
      }
      else
      {
        this.export.ExportToXMLStressLimitation.Visibility = Visibility.Collapsed;
        this.export.ExportToXMLCrackWidth.Visibility = Visibility.Collapsed;
      }
      if (isSlabExtreme)
      {
        // Both Excel exports collapse for StandardSlabExtreme; otherwise only crack width shows,
        // and stress limitation is collapsed in every branch.
        this.export.ExportToExcelStressLimitation.Visibility = Visibility.Collapsed;
        this.export.ExportToExcelCrackWidth.Visibility = Visibility.Collapsed;
      }
      else
      {
        this.export.ExportToExcelStressLimitation.Visibility = Visibility.Collapsed;
        this.export.ExportToExcelCrackWidth.Visibility = Visibility.Visible;
      }
      if (isStagedSection)
      {
        // StagedSectionExtreme hides both calculation buttons, and every other section type shows
        // them.
        this.RibbonGroupCodeSettingsSLSChecks.LongTermCalculation.Visibility = Visibility.Collapsed;
        this.RibbonGroupCodeSettingsSLSChecks.ShortTermCalculation.Visibility = Visibility.Collapsed;
      }
      else
      {
        this.RibbonGroupCodeSettingsSLSChecks.LongTermCalculation.Visibility = Visibility.Visible;
        this.RibbonGroupCodeSettingsSLSChecks.ShortTermCalculation.Visibility = Visibility.Visible;
      }
      dataContext.UpdateRibbonAndButtons();
    }
  }
}
