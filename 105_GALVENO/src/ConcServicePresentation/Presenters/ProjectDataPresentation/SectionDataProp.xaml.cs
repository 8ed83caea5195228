/*
 * Code-behind that switches which parts of the section data view are visible, based on the
 * SectionDataPropVM in its DataContext. UpdateForcesGrid shows one forces panel (beam, slab or
 * staged) or the staged message. UpdateMemberType swaps the member-type selectors and the age
 * fields. UpdateImportResult shows or hides the import status. Each method does nothing when the
 * DataContext is not a SectionDataPropVM, and all of them depend on the caller invoking them after
 * the selection changes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    /// <summary>
    /// Interaction logic for SectionDataProp.xaml
    /// </summary>
    public partial class SectionDataProp : UserControl
    {
        public SectionDataProp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves visibility untouched unless a section with a check member is selected.
        /// </summary>
        public void UpdateForcesGrid()
        {
            if (DataContext is SectionDataPropVM && (DataContext as SectionDataPropVM).SelectedSectionVM != null
                && (DataContext as SectionDataPropVM).SelectedSectionVM.CheckMember != null)
            {
                // A two-way slab member shows only the slab forces and returns before the section
                // type is checked.
                if ((DataContext as SectionDataPropVM).SelectedSectionVM.CheckMember
                    .GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>().MemberType == StructModel.Structure.MemberType.TwoWaySlab)
                {
                    BeamForces.Visibility = Visibility.Collapsed;
                    SlabForces.Visibility = Visibility.Visible;
                    StagedForces.Visibility = Visibility.Collapsed;
                    StagedMessage.Visibility = Visibility.Collapsed;
                    return;
                }

                // A staged section shows the staged forces or the staged message; any other
                // section shows the beam forces.
                Concrete.SingleCheckProject.StagedSection stg = (DataContext as SectionDataPropVM).SelectedSectionVM.Section as Concrete.SingleCheckProject.StagedSection;
                if (stg != null)
                {
                    BeamForces.Visibility = Visibility.Collapsed;
                    SlabForces.Visibility = Visibility.Collapsed;
                    StagedForces.Visibility = Visibility.Visible;
                    StagedMessage.Visibility = Visibility.Collapsed;

                    ISectionExtremeViewModel extreme = (DataContext as SectionDataPropVM).SelectedSectionVM.SelectedSectionExtreme;
                    // Staged forces are shown if the selected extreme already has primary forces
                    // results, or if prestress is entered as Losses, or if the initial
                    // determination is Determined; otherwise only the message is shown.
                    if ((extreme != null && extreme.ResultsInSection != null && extreme.ResultsInSection.GetResult(typeof(ResPrimaryForces)) != null)
                        || stg.ActionStages.PrestressInputType == Concrete.SingleCheckProject.PrestressInputType.Losses || stg.ActionStages.InitialDetermination == Concrete.SingleCheckProject.InitialDetermination.Determined)
                    {
                        StagedForces.Visibility = Visibility.Visible;
                        StagedMessage.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        StagedForces.Visibility = Visibility.Collapsed;
                        StagedMessage.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    BeamForces.Visibility = Visibility.Visible;
                    SlabForces.Visibility = Visibility.Collapsed;
                    StagedForces.Visibility = Visibility.Collapsed;
                    StagedMessage.Visibility = Visibility.Collapsed;
                }
            }
        }

        public void UpdateMemberType()
        {
            // The member-type selectors need a check member, but the age fields are updated for
            // any selected section, even one without a check member.
            if (DataContext is SectionDataPropVM && (DataContext as SectionDataPropVM).SelectedSectionVM != null)
            {
                if ((DataContext as SectionDataPropVM).SelectedSectionVM.CheckMember != null)
                {
                    Services.MemberData.Concrete.IConcreteMemberData cmd = (DataContext as SectionDataPropVM).SelectedSectionVM.CheckMember
                        .GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>();
                    // Exactly one of the two selectors is visible: the slab one for two-way slabs
                    // and the general one for every other member type.
                    memberType.Visibility = cmd.MemberType != StructModel.Structure.MemberType.TwoWaySlab ? Visibility.Visible : Visibility.Collapsed;
                    slabMemberType.Visibility = cmd.MemberType == StructModel.Structure.MemberType.TwoWaySlab ? Visibility.Visible : Visibility.Collapsed;
                }
                Age.Visibility = (DataContext as SectionDataPropVM).SelectedSectionVM.Section is Concrete.SingleCheckProject.StagedSection ? Visibility.Visible : Visibility.Collapsed;
                AgeProp.Visibility = (DataContext as SectionDataPropVM).SelectedSectionVM.Section is Concrete.SingleCheckProject.StagedSection ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public void UpdateImportResult(Concrete.SingleCheckProject.IRcsModeler rcsModeler)
        {
            if (DataContext is SectionDataPropVM)
            {
                // The import status text and indicator are both hidden when any reported
                // functionality is Unknown, and both shown otherwise.
                Visibility result = rcsModeler.GetFunctionality().Any(c => c == Concrete.SingleCheckProject.RcsFuncion.Unknown) ? Visibility.Collapsed : Visibility.Visible;
                ImportStatusText.Visibility = result;
                ImportStatus.Visibility = result;
            }
        }

    }
}
