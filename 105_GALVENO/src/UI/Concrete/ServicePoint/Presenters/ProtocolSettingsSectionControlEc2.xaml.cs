/*
 * Code-behind for a WPF panel where the user picks which check results go into a section report
 * and edits the report setting of each check. On each data context change, SetControlsEnabling
 * clears and disables every row whose check is off in CalcSectSetup. UpdateControls then takes the
 * project's country code, the matching Ec2 or SIA concrete project data, the check member whose
 * concrete data uses the same calculation setup, and that member's first cross section.
 * VisibilityAccSetting uses these to show or collapse rows. Select and unselect buttons tick or
 * clear the boxes, import and export go through ProtocolSettingsHelper, and each row button edits
 * a clone of its setting in PropEditDialog.
 */
using CI.BasicTypes;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    /// <summary>
    /// Interaction logic for ProtocolSettingsSectionControlEc2.xaml
    /// </summary>
    public partial class ProtocolSettingsSectionControlEc2 : ObjectPresentationControl
    {
        /// <summary>
        /// Parameterless constructor: Container stays null, so every row button handler below does
        /// nothing until Container is assigned.
        /// </summary>
        public ProtocolSettingsSectionControlEc2()
            : base()
        {
            InitializeComponent();
            // Subscribing here makes every later DataContext assignment run the enabling pass and
            // the visibility pass.
            this.DataContextChanged += OnDataContextChanged;
            // SetControlsEnabling reads NameEditable only when the data context changes, so set it
            // to false before assigning the DataContext if the name must be locked.
            NameEditable = true;
            // With false, SetControlsEnabling hides the 2D member setting group and keeps the
            // extreme-settings name section.
            Show2DMemberResults = false;
        }

        /// <summary>
        /// Constructor used when a Unity container is available. The container is handed to each
        /// PropEditDialog opened from a row button.
        /// </summary>
        public ProtocolSettingsSectionControlEc2(IUnityContainer container)
            : base()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
            NameEditable = true;
            this.Container = container;
            Show2DMemberResults = false;
            // Starts with no national annex selected.
            AnnexCode = NationalAnnexCode.None;
        }

        /// <summary>
        /// Read only inside SetControlsEnabling, so a change takes effect on the next DataContext
        /// change, not at once.
        /// </summary>
        public bool Show2DMemberResults;

        /// <summary>
        /// Get or set container
        /// </summary>
        public IUnityContainer Container
        {
            get;
            set;
        }

        /// <summary>
        /// National annex code
        /// </summary>
        public NationalAnnexCode AnnexCode { get; set; }

        /// <summary>
        /// Get or set name editable property
        /// </summary>
        public bool NameEditable
        {
            get;
            set;
        }

        /// <summary>
        /// Calculation setup.
        /// </summary>
        public IMemberDataCalculationSetup CalcSectSetup { get; set; }

        /// <summary>
        /// Reruns only the visibility pass against the new storage. Enabling and disabling from
        /// CalcSectSetup is not reapplied here.
        /// </summary>
        protected override void OnContainerStorageChange()
        {
            UpdateControls();
        }

        /// <summary>
        /// Static handler shared by all instances; sender is the control whose DataContext changed.
        /// Enabling runs first because it clears unsupported rows. When CalcSectSetup is set,
        /// SetControlsEnabling already calls UpdateControls, so the call below can make the
        /// visibility pass run twice.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ProtocolSettingsSectionControlEc2)sender).SetControlsEnabling();

            ProtocolSettingsSectionControlEc2 ctrl = sender as ProtocolSettingsSectionControlEc2;
            // Both values are typed as object, so this is a reference comparison: a different
            // object that compares equal still triggers UpdateControls.
            if (e.NewValue != e.OldValue)
            {
                ctrl.UpdateControls();
            }
        }

        /// <summary>
        /// Decides whether the fatigue row is shown. It reads FatigueCheck from the Ec
        /// code-dependent data of the first project data. The result is true whenever the storage,
        /// the project data or the Ec-specific data is missing, so the row is visible by default.
        /// </summary>
        private bool ShowFatigueCheck()
        {
            if (this.ContainerStorage != null)
            {
                // Only the first project data in the container is consulted; any others are
                // ignored.
                var project = this.ContainerStorage.GetContainer<CI.ProjectData.IProjectData>().FirstOrDefault();
                if (project != null)
                {
                    var concreteProject = project.CodeDependentData as CI.ProjectData.IProjectDataEc;
                    if (concreteProject != null)
                    {
                        return concreteProject.FatigueCheck;
                    }
                }
            }
            // Reached when any link in the chain is missing; the fatigue row then stays visible.
            return true;
        }

        /// <summary>
        /// Visibility pass. It resolves in order the country code, the concrete project data for
        /// that code, the check member whose concrete member data uses CalcSectSetup, and that
        /// member's first single-check section. It passes them to VisibilityAccSetting. Any missing
        /// link returns without touching visibility, so the rows keep whatever state they had.
        /// </summary>
        private void UpdateControls()
        {
            // All three inputs are needed: storage to look up data, a DataContext to present, and
            // a setup to match a member against.
            if (ContainerStorage == null || this.DataContext == null || CalcSectSetup == null)
            {
                return;
            }

            // Country code
            CountryCode code = 0;
            var projectData = ContainerStorage.GetContainer<CI.ProjectData.IProjectData>().FirstOrDefault();
            if (projectData != null)
            {
                code = projectData.Code;
            }
            
            // A code of zero, including when no project data exists, ends the pass before any
            // concrete data is looked up.
            if (code == 0)
            {
                return;
            }

            // Get project data concrete
            IProjectDataConcrete projectDataConcrete = null;

            IContainer<IProjectDataConcrete> prjC = ContainerStorage.GetContainer<IProjectDataConcrete>();
            if (prjC != null)
            { 
                // Only Ec2 and SIA pick concrete project data. For any other code
                // projectDataConcrete stays null and the check below returns, so the rows are left
                // unchanged.
                switch (code)
                {
                    case CountryCode.Ec2:
                        // The first concrete project data implementing the Ec2 interface is used;
                        // later matches are ignored.
                        projectDataConcrete = prjC.FirstOrDefault(c => c is IProjectDataConcreteEc2);
                        break;
                    case CountryCode.SIA:
                        projectDataConcrete = prjC.FirstOrDefault(c => c is IProjectDataConcreteSIA);
                        break;
                    default:
                        break;
                }
                if (projectDataConcrete == null)
                {
                    return;
                }

                // Get member data and cross section
                IContainer<ICheckMember> memC = ContainerStorage.GetContainer<ICheckMember>();
                if (memC != null)
                {
                    // Matches on the calculation setup object, not on a name or index. The first
                    // member whose concrete member data reports a setup equal to CalcSectSetup
                    // wins, and members without concrete member data are skipped.
                    ICheckMember memberData = memC.Where(m => m.GetAttribute<IConcreteMemberData>() != null && m.GetAttribute<IConcreteMemberData>().GetCalculationSetup().Equals(CalcSectSetup)).FirstOrDefault();
                    if (memberData != null)
                    {
                        // Collects the single-check sections that belong to the matched member,
                        // taken from the values of the section container's element dictionary.
                        IEnumerable<ISingleCheckSection> crossSections = ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.Where(rs => rs.CheckMember.Equals(memberData));

                        var crossSection = crossSections?.FirstOrDefault();
                        // Only the first section decides visibility. With no section, crossSection
                        // is null and VisibilityAccSetting returns without changes.
                        VisibilityAccSetting(projectDataConcrete, memberData.GetAttribute<IConcreteMemberData>(), crossSection);
                    }
                }
            }
        }

        /// <summary>
        /// Applies CalcSectSetup to the rows. For each check, the checkbox and its button stay as
        /// they are when the check is on. When it is off, SetControlEnabling clears and disables
        /// them. Nothing in this class sets IsEnabled back to true, so a row disabled here stays
        /// disabled for the life of the control.
        /// </summary>
        private void SetControlsEnabling()
        {
            if (CalcSectSetup != null)
            {
                // Most rows count as active when either the general flag or its two-way slab flag
                // is set. For example, ULSresponse false and ULSresponseTwoWaySlab true keeps the
                // response row enabled.
                SetControlEnabling(CalcSectSetup.ULSresponse || CalcSectSetup.ULSresponseTwoWaySlab, chResULSCheckResponseEx, btnResULSCheckResponse);
                SetControlEnabling(CalcSectSetup.ULSdiagram || CalcSectSetup.ULSdiagramTwoWaySlab, chResultDiagramCapacityEx, btnResultDiagramCapacity);
                SetControlEnabling(CalcSectSetup.ULSShear || CalcSectSetup.ULSShearTwoWaySlab, chResULSCheckShearEx, btnResULSCheckShear);
                // Torsion has no two-way slab flag, so this row depends on ULSTorsion alone; the
                // same holds for stiffness, deflection, brittle failure and M-N-kappa below.
                SetControlEnabling(CalcSectSetup.ULSTorsion, chResULSCheckTorsionEx, btnResULSCheckTorsion);
                SetControlEnabling(CalcSectSetup.ULSInteraction || CalcSectSetup.ULSInteractionTwoWaySlab, chResULSCheckInteractionEx, btnResULSCheckInteraction);
                SetControlEnabling(CalcSectSetup.Fatigue || CalcSectSetup.FatigueTwoWaySlab, chResULSCheckFatigue, btnResULSCheckFatigue);
                SetControlEnabling(CalcSectSetup.Detailing || CalcSectSetup.DetailingTwoWaySlab, chResULSCheckDetailingEx, btnResULSCheckDetailing);
                SetControlEnabling(CalcSectSetup.FireResistance || CalcSectSetup.FireResistanceTwoWaySlab, chResCheckFireResistance, btnResCheckFireResistance);
                SetControlEnabling(CalcSectSetup.SLScrack || CalcSectSetup.SLScrackTwoWaySlab, chResSLSCheckCrackWidthEx, btnResSLSCheckCrackWidth);
                SetControlEnabling(CalcSectSetup.SLSstressLimitation || CalcSectSetup.SLSstressLimitationTwoWaySlab, chResSLSStressLimitationEx, btnResSLSStressLimitation);
                SetControlEnabling(CalcSectSetup.SLSstiffnesses, chResSLSStiffnessEx, btnResSLSStiffness);
                SetControlEnabling(CalcSectSetup.SLSdeflections, chResSLSDeflectionEx, btnResSLSDeflection);
                SetControlEnabling(CalcSectSetup.SLSBrittleFailure, chResSLSBrittleFailureEx, btnResSLSBrittleFailure);
                SetControlEnabling(CalcSectSetup.MNKappaDiagram, chResULSCheckMNKappaEx, btnResULSCheckMNKappa);

                // Runs the visibility pass only when a setup exists, since UpdateControls returns
                // early without one.
                this.UpdateControls();
            }

            // The name field is only ever disabled here. A true NameEditable leaves it as the XAML
            // defines it.
            if (!NameEditable)
            {
                nameEdit.IsEnabled = false;
            }

            // Hidden keeps the layout space of the 2D group, unlike the Collapsed value used for
            // the rows in VisibilityAccSetting.
            if (!Show2DMemberResults)
            {
                // Member 2D Protocol Setting
                this.setting2D.Visibility = Visibility.Hidden;
                this.gridSetting2D.Visibility = Visibility.Hidden;
                this.gridLine11.Visibility = Visibility.Hidden;
                this.gridLine12.Visibility = Visibility.Hidden;
            }
            else
            {
                // When 2D member results are shown, the extreme-settings name section is hidden
                // instead.
                this.nameSectionExtremeSetings.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// Shows or collapses report rows based on the code, the member type and the section kind.
        /// Each row is a group of four elements: a Prop label, the checkbox, its button and a
        /// separator line. All four are set to the same visibility. Returns without changes if any
        /// argument is null.
        /// </summary>
        private void VisibilityAccSetting(IProjectDataConcrete projectData, IConcreteMemberData memberData, ISingleCheckSection section)
        {
            if (projectData == null || memberData == null || section == null)
            {
                return;
            }

            // Stays false for SIA data; for Ec2 data it takes the CodeEN1992_2 flag.
            bool eurocode2_2009 = false;
            if (projectData is IProjectDataConcreteEc2)
            {
                eurocode2_2009 = (projectData as IProjectDataConcreteEc2).CodeEN1992_2;
            }

            // Example: a Beam checked under Ec2 with CodeEN1992_2 false on a non-staged section
            // shows the deflection row. The same beam on a staged section, or with CodeEN1992_2
            // true, hides it. Column and other member types never show it.
            bool slsDeflection = (memberData.MemberType == MemberType.Beam || memberData.MemberType == MemberType.Slab) && !eurocode2_2009 && !(section is IStagedSection);
            // Needs all three: CodeEN1992_2 true, a staged section, and a reinforcement section
            // with a tendon. The tendon test only runs once the section is known to be staged,
            // thanks to short-circuit evaluation.
            bool slsBrittle = eurocode2_2009 && (section is IStagedSection) && (section as IStagedSection).ReinfSection.ExistTendon();

            // Both rows depend only on the code family: visible for Ec2 data, collapsed for SIA
            // data.
            bool ec2SLSStressLimitation = projectData is IProjectDataConcreteEc2;
            bool ec2ULSCheckMNKappa = projectData is IProjectDataConcreteEc2;
            
            // Collapsed removes the element from layout, so hidden rows leave no gap in the list.
            Prop12.Visibility = ec2SLSStressLimitation ? Visibility.Visible : Visibility.Collapsed;
            chResSLSStressLimitationEx.Visibility = ec2SLSStressLimitation ? Visibility.Visible : Visibility.Collapsed;
            btnResSLSStressLimitation.Visibility = ec2SLSStressLimitation ? Visibility.Visible : Visibility.Collapsed;
            Line1.Visibility = ec2SLSStressLimitation ? Visibility.Visible : Visibility.Collapsed;
            Prop14.Visibility = slsDeflection ? Visibility.Visible : Visibility.Collapsed;
            chResSLSDeflectionEx.Visibility = slsDeflection ? Visibility.Visible : Visibility.Collapsed;
            btnResSLSDeflection.Visibility = slsDeflection ? Visibility.Visible : Visibility.Collapsed;
            Line3.Visibility = slsDeflection ? Visibility.Visible : Visibility.Collapsed;
            Prop15.Visibility = slsBrittle ? Visibility.Visible : Visibility.Collapsed;
            chResSLSBrittleFailureEx.Visibility = slsBrittle ? Visibility.Visible : Visibility.Collapsed;
            btnResSLSBrittleFailure.Visibility = slsBrittle ? Visibility.Visible : Visibility.Collapsed;
            Line4.Visibility = slsBrittle ? Visibility.Visible : Visibility.Collapsed;
            Prop1111.Visibility = ec2ULSCheckMNKappa ? Visibility.Visible : Visibility.Collapsed;
            chResULSCheckMNKappaEx.Visibility = ec2ULSCheckMNKappa ? Visibility.Visible : Visibility.Collapsed;
            btnResULSCheckMNKappa.Visibility = ec2ULSCheckMNKappa ? Visibility.Visible : Visibility.Collapsed;
            Line1111.Visibility = ec2ULSCheckMNKappa ? Visibility.Visible : Visibility.Collapsed;

            // Staged sections show the action-stage row, and the losses row also needs a tendon.
            bool activ = section is IStagedSection;
            chActionStage.Visibility = activ ? Visibility.Visible : Visibility.Collapsed;
            chActionStageEx.Visibility = activ ? Visibility.Visible : Visibility.Collapsed;
            lineActionStage.Visibility = activ ? Visibility.Visible : Visibility.Collapsed;
            // The && short-circuits, so ExistTendon is called only for staged sections.
            chLosses.Visibility = (activ && section.ReinfSection.ExistTendon()) ? Visibility.Visible : Visibility.Collapsed;
            chLossesEx.Visibility = (activ && section.ReinfSection.ExistTendon()) ? Visibility.Visible : Visibility.Collapsed;
            btnLosses.Visibility = (activ && section.ReinfSection.ExistTendon()) ? Visibility.Visible : Visibility.Collapsed;
            lineLosses.Visibility = (activ && section.ReinfSection.ExistTendon()) ? Visibility.Visible : Visibility.Collapsed;

            // Fatigue visibility comes from the project flag alone and is independent of the
            // member and section.
            bool fatigueCheck = ShowFatigueCheck();
            fatigueText.Visibility = fatigueCheck ? Visibility.Visible : Visibility.Collapsed;
            chResULSCheckFatigue.Visibility = fatigueCheck ? Visibility.Visible : Visibility.Collapsed;
            btnResULSCheckFatigue.Visibility = fatigueCheck ? Visibility.Visible : Visibility.Collapsed;
            fatigueLine.Visibility = fatigueCheck ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Disables a row only when enable is false; with true it does nothing. The order of steps
        /// matters. DataContext is cleared before IsChecked is set to false, so any binding that
        /// relies on the inherited data context is already detached when the box is unchecked. The
        /// button is optional and only disabled when given.
        /// </summary>
        private void SetControlEnabling(bool enable, CheckBox control, Button button = null)
        {
            if (!enable)
            {
                control.DataContext = null;
                control.IsEnabled = false;
                control.IsChecked = false;
                if (button != null)
                {
                    button.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Ticks boxes only when the DataContext is a section document setting. If CalcSectSetup is
        /// null every check row is ticked. Otherwise a check row is ticked only when its flag, or
        /// its two-way slab flag, is on. These are the same flag pairs SetControlsEnabling uses, so
        /// rows disabled there are not ticked here.
        /// </summary>
        void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ISectionDocumentSetting)
            {
                chLoadsEx.IsChecked = true;

                // The null test comes first, so with no setup the flags are never read and the box
                // is ticked.
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.ULSresponse || CalcSectSetup.ULSresponseTwoWaySlab)))
                {
                    chResULSCheckResponseEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.ULSShear || CalcSectSetup.ULSShearTwoWaySlab)))
                {
                    chResULSCheckShearEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.ULSdiagram || CalcSectSetup.ULSdiagramTwoWaySlab)))
                {
                    chResultDiagramCapacityEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && CalcSectSetup.ULSTorsion))
                {
                    chResULSCheckTorsionEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && ( CalcSectSetup.ULSInteraction || CalcSectSetup.ULSInteractionTwoWaySlab)))
                {
                    chResULSCheckInteractionEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.Fatigue || CalcSectSetup.FatigueTwoWaySlab)))
                {
                    chResULSCheckFatigue.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.Detailing || CalcSectSetup.DetailingTwoWaySlab)))
                {
                    chResULSCheckDetailingEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.FireResistance || CalcSectSetup.FireResistanceTwoWaySlab)))
                {
                    chResCheckFireResistance.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.SLScrack || CalcSectSetup.SLScrackTwoWaySlab)))
                {
                    chResSLSCheckCrackWidthEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.SLSstressLimitation || CalcSectSetup.SLSstressLimitationTwoWaySlab)))
                {
                    chResSLSStressLimitationEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && CalcSectSetup.SLSstiffnesses))
                {
                    chResSLSStiffnessEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && CalcSectSetup.SLSdeflections))
                {
                    chResSLSDeflectionEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && CalcSectSetup.SLSBrittleFailure))
                {
                    chResSLSBrittleFailureEx.IsChecked = true;
                }
                if (CalcSectSetup == null || (CalcSectSetup != null && CalcSectSetup.MNKappaDiagram))
                {
                    chResULSCheckMNKappaEx.IsChecked = true;
                }


                // These rows are not tied to any setup flag and are always ticked, even when
                // VisibilityAccSetting has collapsed them.
                chActionStageEx.IsChecked = true;
                chLossesEx.IsChecked = true; 
                chNonconfEx.IsChecked = true;
                chExplEx.IsChecked = true;
                chPictureEx.IsChecked = true;

                chOnlyCriticalExtrEx.IsChecked = true;
            }
        }

        /// <summary>
        /// Loads the stored protocol setting through ProtocolSettingsHelper and copies it into the
        /// current DataContext object in place, so existing bindings keep pointing at the same
        /// instance. A null result leaves everything untouched. UpdateControls afterwards reapplies
        /// visibility; enabling is not rerun.
        /// </summary>
        void Import_Click(object sender, RoutedEventArgs e)
        {
            ISectionDocumentSetting docSetting = this.DataContext as ISectionDocumentSetting;
            if (docSetting != null)
            {
                ISectionDocumentSetting actualSetting = ProtocolSettingsHelper.LoadActualProtocolSetting(docSetting);
                if (actualSetting != null)
                {
                    docSetting.CopyData(actualSetting);
                    this.UpdateControls();
                }
            }
        }

        /// <summary>
        /// Saves the current DataContext setting through ProtocolSettingsHelper; nothing happens
        /// when the DataContext is not a section document setting.
        /// </summary>
        void Export_Click(object sender, RoutedEventArgs e)
        {
            ISectionDocumentSetting docSetting = this.DataContext as ISectionDocumentSetting;
            if (docSetting != null)
            {
                ProtocolSettingsHelper.SaveActualProtocolSetting(docSetting);
            }
        }

        private bool IsStageSection()
        {
            return true;
        }

        /// <summary>
        /// Clears every box regardless of the setup flags, including rows that are disabled or
        /// collapsed. This differs from SelectAll, which respects the flags.
        /// </summary>
        void UnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ISectionDocumentSetting)
            {
                chLoadsEx.IsChecked = false;
                chResULSCheckResponseEx.IsChecked = false;
                chResULSCheckShearEx.IsChecked = false;
                chResultDiagramCapacityEx.IsChecked = false;
                chResultDiagramCapacityEx.IsChecked = false;
                chResULSCheckTorsionEx.IsChecked = false;
                chResULSCheckInteractionEx.IsChecked = false;
                chResULSCheckFatigue.IsChecked = false;
                chResULSCheckDetailingEx.IsChecked = false;
                chResCheckFireResistance.IsChecked = false;
                chResSLSCheckCrackWidthEx.IsChecked = false;
                chResSLSStressLimitationEx.IsChecked = false;
                chResSLSDeflectionEx.IsChecked = false;
                chResSLSStiffnessEx.IsChecked = false;
                chResSLSBrittleFailureEx.IsChecked = false;
                chResULSCheckMNKappaEx.IsChecked = false;

                chActionStageEx.IsChecked = false;
                chLossesEx.IsChecked = false;            
                chNonconfEx.IsChecked = false;
                chExplEx.IsChecked = false;
                chPictureEx.IsChecked = false;
                chOnlyCriticalExtrEx.IsChecked = false;
            }
        }

        /// <summary>
        /// Pattern shared by the row buttons. The routed event is marked handled so the click does
        /// not bubble further, and nothing happens unless the click came from a Button and
        /// Container is set. The DataContext is then used as the concrete SectionDocumentSetting,
        /// so these handlers expect that class rather than just the interface.
        /// </summary>
        void btnResULSCheckResponse_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                (this.DataContext as SectionDocumentSetting).CheckResULSCheckResponsePicture();
                // CheckResULSCheckResponsePicture runs before ShowDlg clones the setting, so the
                // dialog starts from the setting as it stands after that call.
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckResponseSet);
                // A null result means the dialog was not confirmed, and the existing setting is
                // kept.
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResULSCheckResponseSet = result;
                }
            }
        }

        /// <summary>
        /// Edits the capacity diagram setting; unlike the response row, no picture check runs
        /// before the dialog opens.
        /// </summary>
        void btnResultDiagramCapacity_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResultDiagramCapacitySet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResultDiagramCapacitySet = result;
                }
            }
        }

        /// <summary>
        /// Same pattern for the shear check setting, with no preliminary picture check.
        /// </summary>
        void btnResULSCheckShear_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckShearSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResULSCheckShearSet = result;
                }
            }
        }

        /// <summary>
        /// Same pattern for the torsion check setting.
        /// </summary>
        void btnResULSCheckTorsion_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckTorsionSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResULSCheckTorsionSet = result;
                }
            }
        }

        /// <summary>
        /// Edits ResULSCheckLateralShearSet. No enabling, visibility or select step in this class
        /// refers to a lateral shear row.
        /// </summary>
        void btnResULSCheckLateralShear_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckLateralShearSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResULSCheckLateralShearSet = result;
                }
            }
        }

        /// <summary>
        /// Runs CheckResULSCheckInteractionPicture first, so the cloned setting reflects that call
        /// before the dialog opens.
        /// </summary>
        void btnResULSCheckInteraction_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                (this.DataContext as SectionDocumentSetting).CheckResULSCheckInteractionPicture();
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckInteractionSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResULSCheckInteractionSet = result;
                }
            }
        }

        /// <summary>
        /// Fatigue follows the interaction pattern: a picture check, then the dialog, then
        /// assignment only on confirmation.
        /// </summary>
        void btnResULSCheckFatigue_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                (this.DataContext as SectionDocumentSetting).CheckResULSCheckFatiguePicture();
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckFatigueSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResULSCheckFatigueSet = result;
                }
            }
        }

        /// <summary>
        /// Stress limitation setting, preceded by CheckSLSStressLimitationPicture.
        /// </summary>
        private void btnResSLSStressLimitation_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                (this.DataContext as SectionDocumentSetting).CheckSLSStressLimitationPicture();
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSStressLimitationSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResSLSStressLimitationSet = result;
                }
            }
        }

        /// <summary>
        /// Crack width setting, preceded by CheckResCrackWidthPicture.
        /// </summary>
        private void btnResSLSCheckCrackWidth_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                (this.DataContext as SectionDocumentSetting).CheckResCrackWidthPicture();
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSCheckCrackWidthSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResSLSCheckCrackWidthSet = result;
                }
            }
        }

        /// <summary>
        /// Stiffness setting, preceded by CheckResSLSStiffnessPicture.
        /// </summary>
        private void btnResSLSStiffness_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                (this.DataContext as SectionDocumentSetting).CheckResSLSStiffnessPicture();
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSStiffnessSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResSLSStiffnessSet = result;
                }
            }
        }

        /// <summary>
        /// Deflection setting; no picture check is made before the dialog.
        /// </summary>
        private void btnResSLSDeflection_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;

            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSDeflectionSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResSLSDeflectionSet = result;
                }
            }
        }

        /// <summary>
        /// Brittle failure setting; no picture check is made before the dialog.
        /// </summary>
        private void btnResSLSBrittleFailure_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;

            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResSLSBrittleFailureSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResSLSBrittleFailureSet = result;
                }
            }
        }



        /// <summary>
        /// Detailing setting, stored in ResDetailingSet.
        /// </summary>
        private void btnResULSCheckDetailing_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResDetailingSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResDetailingSet = result;
                }
            }
        }

        /// <summary>
        /// M-N-kappa diagram setting, stored in ResMNKappaSet.
        /// </summary>
        private void btnResULSCheckMNKappa_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResMNKappaSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResMNKappaSet = result;
                }
            }
        }

        /// <summary>
        /// Fire resistance setting, stored in ResFireResistanceSet.
        /// </summary>
        private void btnResCheckFireResistance_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResFireResistanceSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResFireResistanceSet = result;
                }
            }
        }

        /// <summary>
        /// Prestress losses setting, stored in ResLossesSet.
        /// </summary>
        private void btnLosses_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Button btn = e.OriginalSource as Button;
            if (btn != null && this.Container != null)
            {
                var result = ShowDlg((this.DataContext as SectionDocumentSetting).ResLossesSet);
                if (result != null)
                {
                    (this.DataContext as SectionDocumentSetting).ResLossesSet = result;
                }
            }
        }

        /// <summary>
        /// Opens PropEditDialog on the object returned by Clone rather than on the original. It
        /// returns that object only when ShowDialog yields true and returns null otherwise. The
        /// caller therefore replaces its setting only on confirmation and keeps the original on
        /// cancel.
        /// </summary>
        private SectionCheckReportSetting ShowDlg(SectionCheckReportSetting origSetting)
        {
            SectionCheckReportSetting newSetting = (SectionCheckReportSetting)origSetting.Clone();
            PropEditDialog dlg = new PropEditDialog(this.ContainerStorage, this.Container, newSetting);
            // ShowDialog returns a nullable bool; Value reads it, and only true counts as
            // confirmation.
            if (dlg.ShowDialog().Value == true)
            {
                return newSetting;
            }
            return null;
        }
        /// <summary>
        /// Overload for callers that hold the interface type; it behaves the same. The clone is
        /// cast to the concrete class, so a Clone result of another type raises
        /// InvalidCastException.
        /// </summary>
        private SectionCheckReportSetting ShowDlg(ISectionCheckReportSetting origSetting)
        {
            SectionCheckReportSetting newSetting = (SectionCheckReportSetting)origSetting.Clone();
            PropEditDialog dlg = new PropEditDialog(this.ContainerStorage, this.Container, newSetting);
            if (dlg.ShowDialog().Value == true)
            {
                return newSetting;
            }
            return null;
        }
    }
}
