/*
 * Ribbon tab whose UpdateVisibility reads the reinforcement of the section selected in the
 * SingleCheckViewModel and passes RibbonGroupModelLabel four flags. The flags cover longitudinal
 * reinforcement, stirrups, tendons and duct tendons, and decide which result states the tab shows.
 */
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for SummaryDocument.xaml
    /// </summary>
    public partial class SummaryDocument : RibbonTabItem, IUpdateVisibility
    {
        public SummaryDocument()
        {
            this.InitializeComponent();
        }

        #region IUpdateVisibility Members
        public void UpdateVisibility()
        {
            var data = DataContext as SingleCheckViewModel;
            // Each of the four flags needs a non-null ReinfSection that is not an
            // IReinforcedSection2D, plus a non-empty collection. For example, a section with two
            // longitudinal groups and no stirrups gives true for longitudinal reinforcement and
            // false for stirrups.
            var isLongitudinalReinforcement = data.SelectedSingleCheckSection.ReinfSection != null &&
                                      !(data.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) &&
                                      data.SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count > 0;

            var isStirrups = data.SelectedSingleCheckSection.ReinfSection != null &&
                             !(data.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) &&
                             data.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0;

            var isTendons = data.SelectedSingleCheckSection.ReinfSection != null &&
                            !(data.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) &&
                            data.SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0;

            var isDuctTendon = data.SelectedSingleCheckSection.ReinfSection != null &&
                               !(data.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) &&
                               data.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.Count > 0;

            // A two-way slab section gets all four flags false, whatever its reinforcement
            // collections hold.
            if (!data.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection())
            {
                RibbonGroupModelLabel.SetResultStateVisibility(isLongitudinalReinforcement, isStirrups, isTendons, isDuctTendon);
            }
            else
            {
                RibbonGroupModelLabel.SetResultStateVisibility(false, false, false, false);
            }
        }
        #endregion
    }
}
