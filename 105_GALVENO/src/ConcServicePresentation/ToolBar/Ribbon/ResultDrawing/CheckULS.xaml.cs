/*
 * Updates the ULS check ribbon's result-state toggles from the section currently selected in the
 * single-check view model. UpdateVisibility reads the view model from the data context, derives
 * four flags from the reinforced section and passes them to the model label group. For a two-way
 * slab section it turns all four off instead, and the section itself is never modified.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows;

    using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.UI.Concrete.ServicePoint;

    /// <summary>
    /// Interaction logic for CheckULS.xaml
    /// </summary>
    public partial class CheckULS : IUpdateVisibility
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckULS"/> class.
        /// </summary>
        public CheckULS()
        {
            this.InitializeComponent();
        }

        /// <inheritdoc/>
        public void UpdateVisibility()
        {
            var svm = this.DataContext as SingleCheckViewModel;

            // Each flag is true only when a section exists, is not a 2D section and holds at least
            // one item of its kind. The null test comes first so the && short-circuit stops before
            // LongReinf and the other members are read. For example, a section with two
            // longitudinal groups, no stirrups, one tendon layer and no duct layers yields true,
            // false, true, false.
            bool isLongSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                 && svm.SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count > 0;

            bool isShearSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                    && svm.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0;
            bool isTendonSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                      && svm.SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0;
            bool isTendonDuctSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                          && svm.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.Count > 0;
            // A two-way slab section overrides the derived flags, so the label group shows none of
            // the four states for it.
            if (!svm.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection())
            {
                this.RibbonGroupModelLabel.SetResultStateVisibility(isLongSpecifiedUnchecked, isShearSpecifiedUnchecked, isTendonSpecifiedUnchecked, isTendonDuctSpecifiedUnchecked);
            }
            else
            {
                // Two way slab
                this.RibbonGroupModelLabel.SetResultStateVisibility(false, false, false, false);
            }
        }
    }
}
