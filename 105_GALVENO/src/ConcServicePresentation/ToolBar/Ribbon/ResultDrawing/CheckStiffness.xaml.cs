/*
 * Ribbon tab whose visibility refresh only hands off to the view model: UpdateVisibility reads the
 * DataContext as a SingleCheckViewModel and asks it to update the ribbon and buttons.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckStiffness.xaml
    /// </summary>
    public partial class CheckStiffness : Fluent.RibbonTabItem, IUpdateVisibility
    {
        public CheckStiffness()
        {
            InitializeComponent();
        }

        #region IUpdateVisibility Members

        public void UpdateVisibility()
        {
            // The DataContext must be a SingleCheckViewModel, because the as-cast gives null for
            // any other type and the following call then throws.
            SingleCheckViewModel lmem = this.DataContext as SingleCheckViewModel;

            lmem.UpdateRibbonAndButtons();
        }

        #endregion
    }
}
