/*
 * Ribbon tab for the detailed report that loads its XAML and implements IUpdateVisibility with an
 * empty method, so visibility refreshes leave the tab as it is.
 */
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report
{
    /// <summary>
    /// Interaction logic for Detailed.xaml
    /// </summary>
    public partial class Detailed : RibbonTabItem, IUpdateVisibility
    {
        public Detailed()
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
