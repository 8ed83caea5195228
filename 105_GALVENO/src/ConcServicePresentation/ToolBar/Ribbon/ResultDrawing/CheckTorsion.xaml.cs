/*
 * Ribbon tab for torsion results: UpdateVisibility hides the shear code-settings group when the
 * project code is GFRP, shows it for any other code, then has the view model refresh the ribbon
 * and buttons.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Concrete.ServicePoint;
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckTorsion.xaml
    /// </summary>
    public partial class CheckTorsion : Fluent.RibbonTabItem, IUpdateVisibility
    {
        public CheckTorsion()
        {
            InitializeComponent();
        }

        #region IUpdateVisibility Members

        public void UpdateVisibility()
        {
            // The DataContext must be a SingleCheckViewModel with a loaded project.
            SingleCheckViewModel vm = this.DataContext as SingleCheckViewModel;
            this.RibbonGroupCodeSettingsShear.Visibility = vm.Project.ProjectData.Code !=
                CountryCode.GFRP ? Visibility.Visible : Visibility.Collapsed;
            vm.UpdateRibbonAndButtons();
        }

        #endregion
    }
}
