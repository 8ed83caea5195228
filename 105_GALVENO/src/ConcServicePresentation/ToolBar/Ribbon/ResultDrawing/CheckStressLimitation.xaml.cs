/*
 * Ribbon tab for stress limitation results that sets its export buttons and code-settings options,
 * then asks the view model to refresh the ribbon and buttons. XML export of stress limitation
 * appears only when a command-line argument contains "/xml". Excel export appears only when the
 * section is not a StandardSlabExtreme. Long-term and short-term calculation options appear only
 * when the section is not a StagedSectionExtreme.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckStressLimitation.xaml
    /// </summary>
    public partial class CheckStressLimitation : Fluent.RibbonTabItem, IUpdateVisibility
    {
        public CheckStressLimitation()
        {
            InitializeComponent();
        }

        #region IUpdateVisibility Members

        public void UpdateVisibility()
        {
            SingleCheckViewModel vm = this.DataContext as SingleCheckViewModel;

            bool isSlabExtreme = vm.SelectedSingleCheckSection is StandardSlabExtreme;
            bool isStagedExtreme = vm.SelectedSingleCheckSection is StagedSectionExtreme;
            // Any argument containing the substring counts, so "/xml" inside a longer argument
            // also turns on the XML button; the scanned array also holds the program path as its
            // first element.
            if (Environment.GetCommandLineArgs().Any(x => x.Contains("/xml")))
            {
                export.ExportToXMLStressLimitation.Visibility = Visibility.Visible;
                export.ExportToXMLCrackWidth.Visibility = Visibility.Collapsed;
            }
            else
            {
                export.ExportToXMLStressLimitation.Visibility = Visibility.Collapsed;
                // Crack width export buttons, both XML and Excel, are collapsed on every branch,
                // so this tab never shows them.
                export.ExportToXMLCrackWidth.Visibility = Visibility.Collapsed;
            }
            if (isSlabExtreme)
            {
                export.ExportToExcelStressLimitation.Visibility = Visibility.Collapsed;
                export.ExportToExcelCrackWidth.Visibility = Visibility.Collapsed;
            }
            else
            {
                export.ExportToExcelStressLimitation.Visibility = Visibility.Visible;
                export.ExportToExcelCrackWidth.Visibility = Visibility.Collapsed;
            }
            // A staged extreme section hides the long-term and short-term options together, so no
            // case shows one without the other.
            if (isStagedExtreme)
            {
                RibbonGroupCodeSettingsSLSChecks.LongTermCalculation.Visibility = Visibility.Collapsed;
                RibbonGroupCodeSettingsSLSChecks.ShortTermCalculation.Visibility = Visibility.Collapsed;
            }
            else
            {
                RibbonGroupCodeSettingsSLSChecks.LongTermCalculation.Visibility = Visibility.Visible;
                RibbonGroupCodeSettingsSLSChecks.ShortTermCalculation.Visibility = Visibility.Visible;
            }
            vm.UpdateRibbonAndButtons();
        }

        #endregion
    }
}
