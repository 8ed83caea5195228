/*
 * Ribbon tab for the summary report. Its code-behind loads the XAML layout, and its
 * IUpdateVisibility method is empty, so visibility refresh calls change nothing.
 */
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report
{
    /// <summary>
    /// Interaction logic for Summary.xaml
    /// </summary>
    public partial class Summary : RibbonTabItem, IUpdateVisibility
    {
        public Summary()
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
