/*
 * Sets which check options of an SIA calculation setup are shown, and ticks or clears them all at
 * once. When the data context or the container storage changes, UpdateControls finds the SIA
 * project data, the check member whose SIA member data holds the view model's calculation setup,
 * and that member's first check section. VisibilityAccSetting then shows or hides options on the
 * 1D or the two-way-slab child control. Select All and Clear All switch check boxes with
 * notifications held back, then send a single "All" notification only if some box changed. The
 * enableEvents flag stays false until Loaded, so box changes made during setup notify nothing.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CalculationSetupSIAControl.xaml
    /// </summary>
    public partial class CalculationSetupSIAControl : ObjectPresentationControl
    {
        #region Fields

        /// <summary>
        /// flag whether to enable events
        /// </summary>
        private bool enableEvents;

        #endregion Fields

        #region Constructors
        public CalculationSetupSIAControl()
        {
            // Notifications stay off until Loaded, so check boxes set by bindings while the
            // control is built send no property changes to the setup.
            enableEvents = false;
            InitializeComponent();

            this.DataContextChanged += OnDataContextChanged;
        }

        #endregion Constructors

        protected override void OnContainerStorageChange()
        {
            // The lookups in UpdateControls need the container storage, so a new storage reruns
            // the visibility update.
            UpdateControls();
        }

        #region private functions

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dependencyObject = sender as CalculationSetupSIAControl;
            // The operands are typed object, so this is a reference comparison: the update reruns
            // only when the new context is a different object.
            if (e.NewValue != e.OldValue)
            {
                dependencyObject.UpdateControls();
            }
        }

        private void UpdateControls()
        {
            // Without storage or a context nothing is looked up, and the current visibility stays
            // as it is.
            if (ContainerStorage == null || DataContext == null) return;

            var projectDataContainer = ContainerStorage.GetContainer<IProjectDataConcrete>();
            // The first project data entry that implements the SIA interface is used, and without
            // one the method returns without changing any visibility.
            var siaProjectData = projectDataContainer?.FirstOrDefault(c => c is IProjectDataConcreteSIA) as IProjectDataConcreteSIA;
            if (siaProjectData == null) return;
            
            var memberContainer = ContainerStorage.GetContainer<ICheckMember>();
            if (memberContainer != null)
            {
                // A member matches when its SIA member data's CalculationSetup equals the view
                // model's MemberDataCalculationSetupVM, and the first match wins.
                var memberData = memberContainer.Where(m => m.GetAttribute<IConcreteMemberData>() != null &&
                    (m.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA).CalculationSetup.Equals((DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM))
                    .FirstOrDefault();
                if (memberData != null)
                {
                    var sections = ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.
                    Where(rs => rs.CheckMember.Equals(memberData));
                    if (sections != null)
                    {
                        // FirstOrDefault gives null when no section belongs to the member, and
                        // VisibilityAccSetting's "is IStagedSection" tests treat null as not
                        // staged.
                        var section = sections.FirstOrDefault();
                        var concreteMemberDataSIA = memberData.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA;
                        VisibilityAccSetting(siaProjectData, concreteMemberDataSIA, section);
                    }
                }
            }
        }
        #endregion private functions

        private void UserControl_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking both forward to InvokeEvent, so the setup view model is
            // notified of either change.
            InvokeEvent(sender, string.Empty);
        }
        private void UserControl_Unchecked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, string.Empty);
        }

        private void InvokeEvent(Object sender, string name)
        {
            // A notification is sent only when the sender is this control type, events are enabled
            // and the context is a CalculationSetupDataVM. It goes to MemberDataCalculationSetupVM
            // under the given name.
            if (sender is CalculationSetupSIAControl && enableEvents)
            {
                if ((sender as CalculationSetupSIAControl).DataContext != null &&
                    (sender as CalculationSetupSIAControl).DataContext is CalculationSetupDataVM)
                {
                    ((sender as CalculationSetupSIAControl).DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.NotifyPropertyChanged(name);
                }
            }
        }

        /// <summary>
        /// Worked case: the flag starts false and each UpdateCheckBox ORs in whether that box
        /// differed from unchecked. If all ten 1D boxes were already clear, the flag stays false
        /// and the "All" call sends nothing. If one was ticked, exactly one "All" notification is
        /// sent instead of one per box.
        /// </summary>
        private void Clear_All_Click(object sender, RoutedEventArgs e)
        {
            // backup for InvokeEvent enableEvents to resolve updates in ULS, SLS for BeamSection ShallowMember
            var initialEnableEvaents = false;

            // turn off events to stop multiple analysis model actions
            if (enableEvents) enableEvents = false;
            // The member type chooses the box set: the ten 1D boxes, or the six two-way-slab boxes
            // of the 2D control.
            if ((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.TwoWaySlab)
            {
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSdiagram, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSresponse, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSShear, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSTorsion, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSInteraction, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLScrack, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSstiffnesses, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxDetailing, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSdeflection, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSBrittleFailure, false, ref initialEnableEvaents);
            }
            else
            {
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSdiagramTwoWaySlab, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSresponseTwoWaySlab, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSShearTwoWaySlab, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSInteractionTwoWaySlab, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxSLScrackTwoWaySlab, false, ref initialEnableEvaents);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxDetailingTwoWaySlab, false, ref initialEnableEvaents);
            }
            // turn on events again
            enableEvents = initialEnableEvaents;
            // Notification goes out only if some box actually changed, because enableEvents now
            // holds the collected flag.
            InvokeEvent(this, "All");
            // Events are switched back on in every case, even if they were off before the click.
            enableEvents = true;
        }

        /// <summary>
        /// Follows the same held-back notification pattern as Clear All, but leaves out boxes for
        /// options that VisibilityAccSetting hides for the current member or slab type.
        /// </summary>
        private void Select_All_Click(object sender, RoutedEventArgs e)
        {
            // backup for InvokeEvent enableEvents to resolve updates in ULS, SLS for BeamSection ShallowMember
            var initialEnableEvent = false;

            // turn off events to stop multiple analysis model actions
            if (enableEvents) enableEvents = false;

            if ((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.TwoWaySlab)
            {
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSdiagram, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSresponse, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSShear, true, ref initialEnableEvent);
                // Torsion is not ticked for shallow members, matching its hidden state for them.
                if ((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.ShallowMember)
                {
                    UpdateCheckBox(calculationSetup1DControl.CheckBoxULSTorsion, true, ref initialEnableEvent);
                }
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSInteraction, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLScrack, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSstiffnesses, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxDetailing, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSdeflection, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSBrittleFailure, true, ref initialEnableEvent);
            }
            else
            {
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSdiagramTwoWaySlab, true, ref initialEnableEvent);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSresponseTwoWaySlab, true, ref initialEnableEvent);

                UpdateCheckBox(calculationSetup2DControl.CheckBoxSLScrackTwoWaySlab, true, ref initialEnableEvent);

                UpdateCheckBox(calculationSetup2DControl.CheckBoxDetailingTwoWaySlab, true, ref initialEnableEvent);

                // Waffle slabs get no shear or interaction tick, since those options are hidden
                // for waffle slabs.
                if ((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.Waffle)
                {
                    UpdateCheckBox(calculationSetup2DControl.CheckBoxULSShearTwoWaySlab, true, ref initialEnableEvent);
                    UpdateCheckBox(calculationSetup2DControl.CheckBoxULSInteractionTwoWaySlab, true, ref initialEnableEvent);
                }
            }
            // turn on events again
            enableEvents = initialEnableEvent;
            InvokeEvent(this, "All");
            enableEvents = true;
        }

        private void UpdateCheckBox(CheckBox checkBox, bool enable, ref bool enableEvent)
        {
            // The change flag is set once any box's IsChecked differs from the target, with null
            // counting as different. It is never reset here and is computed before the visibility
            // test.
            enableEvent = checkBox.IsChecked != enable || enableEvent;
            // Ticking applies only to visible boxes, while clearing also reaches hidden ones, so a
            // hidden option can be cleared but never set by these buttons.
            if (checkBox.IsVisible || !enable)
            {
                checkBox.IsChecked = enable;
            }
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This is the point where check box changes start notifying the view model.
            enableEvents = true;
            var context = this.DataContext as CalculationSetupDataVM;
            if (context != null && context.RcsModeler != null)
            {
                // A modeler reporting fatigue functionality disables the whole control.
                if (context.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.RcsFatigue))
                {
                    this.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Per-type visibility rules are set here. Worked case for 1D: a Beam on a staged section
        /// shows brittle failure and hides deflection. The same Beam on a plain section, with no
        /// deflection functionality and NoDeflection set, shows neither.
        /// </summary>
        private void VisibilityAccSetting(IProjectDataConcreteSIA projectData, IConcreteMemberDataSIA memberData, ISingleCheckSection section)
        {
            if ((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.TwoWaySlab)
            {
                calculationSetup1DControl.ULSShearVisibility(true);
                // Torsion follows the view model's member type, while the deflection and brittle
                // failure rules below read the member data's own MemberType.
                calculationSetup1DControl.ULSTorsionVisibility((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.ShallowMember);
                calculationSetup1DControl.ULSInteractionVisibility(true);

                var slsDeflectionVisibility = (memberData.MemberType == MemberType.Beam || memberData.MemberType == MemberType.ShallowMember) &&
                                            !(section is IStagedSection);
                // The "!= true" comparison makes a null modeler or null functionality list count
                // as lacking deflection.
                if ((DataContext as CalculationSetupDataVM).RcsModeler?.GetFunctionality()?.Any(c => c == RcsFuncion.RcsDeflection) != true &&
                    memberData.GetCalculationSetup().SLSBeamDeflectionCheck == DeflectionCheckType.NoDeflection)
                {
                    slsDeflectionVisibility = false;
                }
                // Deflection stays visible on a non-staged beam or shallow member whenever either
                // deflection functionality exists or a deflection check is already chosen.
                calculationSetup1DControl.SLSDeflectionVisibility(slsDeflectionVisibility);

                var slsBrittleFailureVisibility = (memberData.MemberType == MemberType.Beam || memberData.MemberType == MemberType.ShallowMember) &&
                                                  section is IStagedSection;
                calculationSetup1DControl.SLSBrittleFailureVisibility(slsBrittleFailureVisibility);

                // Std

                calculationSetup1DControl.SLSStressLimitationVisibility(false);
                // The remaining 1D options are hidden for every member type here.
                calculationSetup1DControl.MNKappaDiagramVisibility(false);
                calculationSetup1DControl.FatigueVisibility(false);

                // last
                calculationSetup1DControl.FatigueVisibility(false);
                calculationSetup1DControl.LinearStressVisibility(false);
                calculationSetup1DControl.CrossSectionCharacteristicsVisibility(false);
                calculationSetup1DControl.ConcreteCoverVisibility(false);
                calculationSetup1DControl.CreepAndShrinkageVisibility(false);
                calculationSetup1DControl.LongtermLossesVisibility(false);
                calculationSetup1DControl.StateOfCrossSectionVisibility(false);
                calculationSetup1DControl.InitialStateOfCrossSectionVisibility(false);
                calculationSetup1DControl.DesignReinforcementVisibility(false);
                calculationSetup1DControl.FireResistanceVisibility(false);
            }
            else
            {
                // Std
                calculationSetup2DControl.SLSStressLimitationVisibility(false);

                // only when its not waffle
                calculationSetup2DControl.ULSShearVisibility((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.Waffle);
                // For two-way slabs, shear and interaction are shown only when the slab is not
                // waffle.
                calculationSetup2DControl.ULSInteractionVisibility((DataContext as CalculationSetupDataSIAVM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.Waffle);

                //last
                calculationSetup2DControl.ULSFatigueVisibility(false);
                // Stress limitation, fatigue and fire resistance are always hidden for two-way
                // slabs.
                calculationSetup2DControl.FireResistanceVisibility(false);
            }
        }
    }
}
