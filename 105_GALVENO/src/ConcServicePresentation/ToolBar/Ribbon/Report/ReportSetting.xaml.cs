/*
 * Ribbon tab for report settings. Its code-behind loads the XAML layout, and its IUpdateVisibility
 * method is empty, so visibility refresh calls leave the tab unchanged.
 */
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report
{
    /// <summary>
    /// Interaction logic for ReportSetting.xaml
    /// </summary>
    public partial class ReportSetting : RibbonTabItem, IUpdateVisibility
    {
        public ReportSetting()
        {
            this.InitializeComponent();
        }
        #region IUpdateVisibility Members

        public void UpdateVisibility()
        {
        }
        #endregion
    }

}
