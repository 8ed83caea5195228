/*
 * Ribbon tab that decides which reinforcement result layers may be shown for the selected check
 * section. UpdateVisibility derives four flags from the section's reinforcement (longitudinal
 * groups, stirrups, tendon layers and tendon duct layers) and passes them to the model label
 * ribbon group. For a two-way slab section it passes false for all four instead.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckSLS.xaml
    /// </summary>
    public partial class CheckSLS : Fluent.RibbonTabItem, IUpdateVisibility
    {
        public CheckSLS()
        {
            InitializeComponent();
        }

        #region IUpdateVisibility Members

        public void UpdateVisibility()
        {
            SingleCheckViewModel vm = this.DataContext as SingleCheckViewModel;

            // Each flag is true only when the section has reinforcement, that reinforcement is not
            // an IReinforcedSection2D, and the matching collection is non-empty; for example, a 2D
            // section with three longitudinal groups still gives false.
            bool isApplyLongReiforcement = vm.SelectedSingleCheckSection.ReinfSection != null
                        && !(vm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                        && vm.SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count > 0;

            bool isApplyStirrups = vm.SelectedSingleCheckSection.ReinfSection != null
                    && !(vm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                    && vm.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0;

            bool isPTendons = vm.SelectedSingleCheckSection.ReinfSection != null
                        && !(vm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                        && vm.SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0;

            bool isPTendonsDuct = vm.SelectedSingleCheckSection.ReinfSection != null
                        && !(vm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                        && vm.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.Count > 0;

            // A two-way slab section hides all four layers, whatever the flags computed above say.
            if (!vm.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection())
                this.RibbonGroupModelLabel.SetResultStateVisibility(isApplyLongReiforcement,
                    isApplyStirrups,
                    isPTendons, isPTendonsDuct);
            else
                this.RibbonGroupModelLabel.SetResultStateVisibility(false, false, false, false);
        }

        #endregion
    }
}
