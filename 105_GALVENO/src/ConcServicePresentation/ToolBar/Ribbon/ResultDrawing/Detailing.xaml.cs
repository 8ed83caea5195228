/*
 * Updates the detailing ribbon from the single-check view model's selected section and its check
 * member. Four flags are derived from the reinforced section as in the other result tabs, and the
 * member's concrete data decides whether the slab check-angle group is shown. The model label
 * group then receives either the flags or, for slabs, all false. Slab handling is chosen by the
 * member type, not by the section.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using System.Windows;

    using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Concrete.ServicePoint;

    /// <summary>
    /// Interaction logic for Detailing.xaml.
    /// </summary>
    public partial class Detailing : IUpdateVisibility
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="Detailing"/> class.
        /// </summary>
        public Detailing()
        {
            this.InitializeComponent();
        }

        /// <inheritdoc/>
        public void UpdateVisibility()
        {
            var svm = this.DataContext as SingleCheckViewModel;

            // Each flag needs a non-null, non-2D section with a non-empty collection of its kind.
            // For instance, a section with stirrups but no longitudinal groups gives false for the
            // first flag and true for the second.
            bool isLongSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) 
                                                                                                 && svm.SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count > 0;

            bool isShearSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                    && svm.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0;
            bool isTendonSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                      && svm.SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0;
            bool isTendonDuctSpecifiedUnchecked = (svm.SelectedSingleCheckSection.ReinfSection != null) && !(svm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                                                                                                          && svm.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.Count > 0;
            // The member type read here drives both decisions below, so the slab angle group and
            // the label states switch together. A slab shows the angle group and hides all four
            // states, while any other type collapses the group and passes the flags through.
            IConcreteMemberData member = svm.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
            this.RibbonGroupSlabCheckAngles.Visibility = member.MemberType == MemberType.Slab ? Visibility.Visible : Visibility.Collapsed;
            if (member.MemberType != MemberType.Slab)
            {
                this.RibbonGroupModelLabel.SetResultStateVisibility(isLongSpecifiedUnchecked, isShearSpecifiedUnchecked, isTendonSpecifiedUnchecked, isTendonDuctSpecifiedUnchecked);
            }
            else
            {
                this.RibbonGroupModelLabel.SetResultStateVisibility(false, false, false, false);
            }
        }
    }
}
