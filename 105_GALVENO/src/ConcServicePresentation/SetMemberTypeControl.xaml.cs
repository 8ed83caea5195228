/*
 * Code-behind for a member-type selection panel whose state lives in a MemberTypeViewModel taken
 * from DataContext. On load and on each code-setting click, it shows or hides member settings and
 * the 1D column option depending on whether the view model's country code is
 * DB_DIN_1045_1_Soccnet. The Unchecked handlers turn each type toggle back on while it still
 * matches the view model's selected section type, 1D member type or 2D slab type. As a result, a
 * toggle only clears when a different option is chosen.
 */
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.UI.Common;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.StructModel.Structure;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Interaction logic for SetMemberTypeControl.xaml
    /// </summary>
    public partial class SetMemberTypeControl : ObjectPresentationControl
    {
        public SetMemberTypeControl()
        {
            InitializeComponent();

        }



        /// <summary>
        /// Both flags are set to the negation of the country-code comparison, so that code hides
        /// the member settings and the 1D column option, and every other code shows them.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as MemberTypeViewModel).MemberSettingsVisibility = 
                !((DataContext as MemberTypeViewModel).CountryCode == PrideZa.Plugin.CountryCode.DB_DIN_1045_1_Soccnet);
            (DataContext as MemberTypeViewModel).Member1DColumnVisibility = 
                !((DataContext as MemberTypeViewModel).CountryCode == PrideZa.Plugin.CountryCode.DB_DIN_1045_1_Soccnet);
        }

        /// <summary>
        /// Clicking the already selected section toggle would uncheck it, but the view model still
        /// reports StandardSection, so IsChecked is set back to true; once another section type is
        /// selected, the comparison is false and the uncheck stands.
        /// </summary>
        private void sectionExtr_Unchecked(object sender, RoutedEventArgs e)
        {
            sectionExtr.IsChecked = (DataContext as MemberTypeViewModel).SingleCheckSectionType == SingleCheckSectionType.StandardSection;
        }

        private void stageExtr_Unchecked(object sender, RoutedEventArgs e)
        {
            stageExtr.IsChecked = (DataContext as MemberTypeViewModel).SingleCheckSectionType == SingleCheckSectionType.StagedSection;
        }

        private void slabExtr_Unchecked(object sender, RoutedEventArgs e)
        {
            slabExtr.IsChecked = (DataContext as MemberTypeViewModel).SingleCheckSectionType == SingleCheckSectionType.SlabSection;
        }

        /// <summary>
        /// Same rule for the 1D member type group: the toggle stays checked while Member1DType is
        /// still Beam.
        /// </summary>
        private void beam_Unchecked(object sender, RoutedEventArgs e)
        {
            beam.IsChecked = (DataContext as MemberTypeViewModel).Member1DType == MemberType.Beam;
        }

        private void column_Unchecked(object sender, RoutedEventArgs e)
        {
            column.IsChecked = (DataContext as MemberTypeViewModel).Member1DType == MemberType.Column;
        }

        private void slab_Unchecked(object sender, RoutedEventArgs e)
        {
            slab.IsChecked = (DataContext as MemberTypeViewModel).Member1DType == MemberType.Slab1D;
        }

        /// <summary>
        /// Same rule for the 2D slab type group, compared against Member2DType, for Shell here and
        /// for ShellWall, Plate, Wall and DeepBeam below.
        /// </summary>
        private void shell_Unchecked(object sender, RoutedEventArgs e)
        {
            shell.IsChecked = (DataContext as MemberTypeViewModel).Member2DType == TwoWaySlabType.Shell;
        }

        private void shellWall_Unchecked(object sender, RoutedEventArgs e)
        {
            shellWall.IsChecked = (DataContext as MemberTypeViewModel).Member2DType == TwoWaySlabType.ShellWall;
        }

        private void plate_Unchecked(object sender, RoutedEventArgs e)
        {
            plate.IsChecked = (DataContext as MemberTypeViewModel).Member2DType == TwoWaySlabType.Plate;
        }

        private void wall_Unchecked(object sender, RoutedEventArgs e)
        {
            wall.IsChecked = (DataContext as MemberTypeViewModel).Member2DType == TwoWaySlabType.Wall;
        }

        private void deepBeam_Unchecked(object sender, RoutedEventArgs e)
        {
            deepBeam.IsChecked = (DataContext as MemberTypeViewModel).Member2DType == TwoWaySlabType.DeepBeam;
        }

        /// <summary>
        /// Reads the view model from the CodeSettingControl that raised the click, not from this
        /// control's DataContext, and applies the same country-code rule as the Loaded handler.
        /// </summary>
        private void CodeSettingControl_Click(object sender, RoutedEventArgs e)
        {
            // The as-casts give null when the source's DataContext is not a MemberTypeViewModel,
            // and then both the flag update and UpdateVisibilities are skipped.
            var memberSettingsViewmodel = (e.Source as CodeSettingControl).DataContext as MemberTypeViewModel;
            if (memberSettingsViewmodel != null)
            {
                if (memberSettingsViewmodel.CountryCode == PrideZa.Plugin.CountryCode.DB_DIN_1045_1_Soccnet)
                {
                    memberSettingsViewmodel.MemberSettingsVisibility = false;
                    memberSettingsViewmodel.Member1DColumnVisibility = false;
                }
                else
                {
                    memberSettingsViewmodel.MemberSettingsVisibility = true;
                    memberSettingsViewmodel.Member1DColumnVisibility = true;
                }
            }
            // Runs after both flags are assigned, so the view model's visibility refresh sees the
            // new values.
            memberSettingsViewmodel?.UpdateVisibilities();
            // Marks the routed Click as handled so it stops bubbling to ancestor elements.
            e.Handled = true;
        }
    }
}
