/*
 * Runs the EC2 calculation-setup panel, which holds a 1D checkbox group and a two-way-slab group
 * and passes checkbox changes to the member's calculation-setup view model. When the data context
 * or the container storage changes, UpdateControls finds the EC2 project data, the check member
 * whose calculation setup matches the view model, and that member's first section.
 * VisibilityAccSetting then shows or hides checkboxes based on code, member type, section kind and
 * project flags. Single toggles notify through InvokeEvent. Select All and Clear All switch
 * notifications off with enableEvents, change many boxes, and send one "All" notification only if
 * a box changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData;

/// <summary>
/// Ovládání pro výber parametrů EC2.
/// </summary>
public partial class CalculationSetupEc2Control : ObjectPresentationControl
{
    /// <summary>
    /// Gate read by InvokeEvent: while it is false, checkbox toggles send nothing to the view
    /// model. It starts false, becomes true in the Loaded handler, and is lowered for a while by
    /// the bulk select and clear handlers.
    /// </summary>
    private bool enableEvents;

    /// <summary>
    /// Initializes a new instance of the <see cref="CalculationSetupEc2Control"/> class.
    /// </summary>
    public CalculationSetupEc2Control()
    {
        // Set before InitializeComponent so that checked or unchecked events raised while the XAML
        // builds the checkboxes do not reach the view model.
        enableEvents = false;
        InitializeComponent();
        base.DataContextChanged += OnDataContextChanged;
    }

    /// <summary>
    /// The storage supplies the project data, members and sections that decide checkbox visibility,
    /// so a new storage triggers a fresh visibility pass.
    /// </summary>
    protected override void OnContainerStorageChange()
    {
        UpdateControls();
    }

    /// <summary>
    /// Static handler. The != on the two object values compares references, so assigning the same
    /// view model instance again does not refresh.
    /// </summary>
    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is CalculationSetupEc2Control calculationSetupEc2Control && e.NewValue != e.OldValue)
        {
            calculationSetupEc2Control.UpdateControls();
        }
    }

    /// <summary>
    /// Does nothing until both the storage and the data context are set, so whichever arrives last
    /// performs the refresh. Visibility changes only when EC2 concrete project data exists and a
    /// member's EC2 setup equals the view model's MemberDataCalculationSetupVM. If that member has
    /// no section, VisibilityAccSetting receives null and returns without changes.
    /// </summary>
    private void UpdateControls()
    {
        if (base.ContainerStorage == null || base.DataContext == null)
        {
            return;
        }
        // Takes the first concrete project data of the EC2 kind; project data for other codes
        // leaves the panel untouched.
        IProjectDataConcreteEc2 projectDataConcreteEc = base.ContainerStorage.GetContainer<IProjectDataConcrete>()?.FirstOrDefault((IProjectDataConcrete c) => c is IProjectDataConcreteEc2) as IProjectDataConcreteEc2;
        if (projectDataConcreteEc == null)
        {
            return;
        }
        IProjectData projectData = base.ContainerStorage.GetContainer<IProjectData>()?.FirstOrDefault();
        // Members are matched by Equals against the setup held by the data context; when several
        // match, only the first is used.
        ICheckMember checkMember2 = base.ContainerStorage.GetContainer<ICheckMember>()?.Where((ICheckMember m) => m.GetAttribute<IConcreteMemberData>() != null && (m.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2).CalculationSetup.Equals((base.DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM)).FirstOrDefault();
        if (checkMember2 != null)
        {
            // Sections are matched to the member by Equals on their CheckMember, and only the
            // first match feeds the visibility pass.
            IEnumerable<ISingleCheckSection> source = base.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.Where((ISingleCheckSection rs) => rs.CheckMember.Equals(checkMember2));
            if (source != null)
            {
                ISingleCheckSection checkSection = source.FirstOrDefault();
                IConcreteMemberDataEc2 memberData = checkMember2.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
                VisibilityAccSetting(projectData, projectDataConcreteEc, memberData, checkSection);
            }
        }
    }

    /// <summary>
    /// Checking and unchecking share one path, which passes the default empty name.
    /// </summary>
    private void UserControl_Checked(object sender, RoutedEventArgs e)
    {
        InvokeEvent(sender);
    }

    private void UserControl_Unchecked(object sender, RoutedEventArgs e)
    {
        InvokeEvent(sender);
    }

    /// <summary>
    /// Notifies only while the gate is open and the sender is this control type carrying a
    /// CalculationSetupDataVM. The name goes straight to NotifyPropertyChanged on the member setup
    /// view model.
    /// </summary>
    private void InvokeEvent(object sender, string name = "")
    {
        if (sender is CalculationSetupEc2Control && enableEvents && (sender as CalculationSetupEc2Control).DataContext != null && (sender as CalculationSetupEc2Control).DataContext is CalculationSetupDataVM)
        {
            ((sender as CalculationSetupEc2Control).DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.NotifyPropertyChanged(name);
        }
    }

    /// <summary>
    /// Unchecks every box in the group chosen by member type: a ContinuousBeam uses the
    /// two-way-slab group, and every other type uses the 1D group. Per-box notifications are held
    /// back, while enableEvent collects whether any box actually differed.
    /// </summary>
    private void Clear_All_Click(object sender, RoutedEventArgs e)
    {
        bool enableEvent = false;
        enableEvents = false;
        if ((DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.ContinuousBeam)
        {
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSdiagram, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSresponse, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSShear, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSTorsion, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSInteraction, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSLateralShear, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSstressLimitation, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLScrack, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSstiffnesses, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxDetailing, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSdeflection, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSBrittleFailure, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxMNKappaDiagram, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxCrossSectionCharacteristics, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxFatigue, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxLinearStress, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxConcreteCover, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxCreepAndShrinkage, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxLongtermLosses, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxStateCrossSection, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxInitialStateCrossSection, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxDesignReinforcement, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxFireResistance, enable: false, ref enableEvent);
        }
        else
        {
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSdiagramTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSresponseTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSShearTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSInteractionTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxSLSstressLimitationTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxSLScrackTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxDetailingTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSFatigueTwoWaySlab, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxFireResistanceTwoWaySlab, enable: false, ref enableEvent);
        }
        // The gate is opened for the single "All" call only when a box changed; otherwise
        // InvokeEvent sees false and sends nothing. Afterwards the gate is opened for normal
        // toggles.
        enableEvents = enableEvent;
        InvokeEvent(this, "All");
        enableEvents = true;
    }

    /// <summary>
    /// Checks the boxes allowed for the current member type, using the same group choice and
    /// single-notification sequence as Clear_All_Click.
    /// </summary>
    private void Select_All_Click(object sender, RoutedEventArgs e)
    {
        bool enableEvent = false;
        enableEvents = false;
        if ((DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.ContinuousBeam)
        {
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSdiagram, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSresponse, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSShear, enable: true, ref enableEvent);
            // Torsion is left as it is for a Girder, matching its hidden torsion checkbox.
            if ((DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.Girder)
            {
                UpdateCheckBox(calculationSetup1DControl.CheckBoxULSTorsion, enable: true, ref enableEvent);
            }
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSInteraction, enable: true, ref enableEvent);
            // Lateral shear is set unchecked, even by Select All.
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSLateralShear, enable: false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSstressLimitation, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLScrack, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSstiffnesses, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxDetailing, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSdeflection, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxSLSBrittleFailure, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxMNKappaDiagram, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxCrossSectionCharacteristics, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxFatigue, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxLinearStress, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxConcreteCover, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxCreepAndShrinkage, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxLongtermLosses, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxStateCrossSection, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxInitialStateCrossSection, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxDesignReinforcement, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxFireResistance, enable: true, ref enableEvent);
        }
        else
        {
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSdiagramTwoWaySlab, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSresponseTwoWaySlab, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxSLSstressLimitationTwoWaySlab, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxSLScrackTwoWaySlab, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxDetailingTwoWaySlab, enable: true, ref enableEvent);
            // Shear and interaction are skipped for Flat and FlatWithDropPanels slabs. This branch
            // reads the data context as CalculationSetupDataEc2VM.
            if ((DataContext as CalculationSetupDataEc2VM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.Flat && (DataContext as CalculationSetupDataEc2VM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.FlatWithDropPanels)
            {
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSShearTwoWaySlab, enable: true, ref enableEvent);
                UpdateCheckBox(calculationSetup2DControl.CheckBoxULSInteractionTwoWaySlab, enable: true, ref enableEvent);
            }
            UpdateCheckBox(calculationSetup2DControl.CheckBoxULSFatigueTwoWaySlab, enable: true, ref enableEvent);
            UpdateCheckBox(calculationSetup2DControl.CheckBoxFireResistanceTwoWaySlab, enable: true, ref enableEvent);
        }
        enableEvents = enableEvent;
        InvokeEvent(this, "All");
        enableEvents = true;
    }

    /// <summary>
    /// Moves one checkbox toward the target state and ORs into enableEvent whether it differed from
    /// the target.
    /// </summary>
    private void UpdateCheckBox(CheckBox checkBox, bool enable, ref bool enableEvent)
    {
        // The comparison comes before the visibility test, so a hidden box that differs still
        // counts as a change. Example: an unchecked box with enable true sets the flag to true. A
        // null IsChecked also counts as different.
        enableEvent = checkBox.IsChecked != enable || enableEvent;
        // Unchecking applies to every box, but checking applies only to visible ones, so options
        // hidden by VisibilityAccSetting stay unchecked after Select All.
        if (checkBox.IsVisible || !enable)
        {
            checkBox.IsChecked = enable;
        }
    }

    /// <summary>
    /// Opens the event gate once the control has loaded, then reads the modeler's functionality
    /// list.
    /// </summary>
    private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
    {
        enableEvents = true;
        if (!(base.DataContext is CalculationSetupDataVM calculationSetupDataVM) || calculationSetupDataVM.RcsModeler == null)
        {
            return;
        }
        IEnumerable<RcsFuncion> functionality = calculationSetupDataVM.RcsModeler.GetFunctionality();
        // When the modeler reports NODETAILING the whole panel is disabled. A missing modeler or a
        // null list leaves it enabled.
        if (functionality != null && functionality.Any((RcsFuncion c) => c == RcsFuncion.NODETAILING))
        {
            base.IsEnabled = false;
        }
    }

    /// <summary>
    /// Needs EC2 project data, member data and a section; if any is null, visibilities stay as they
    /// are.
    /// </summary>
    private void VisibilityAccSetting(IProjectData projData, IProjectDataConcreteEc2 projectData, IConcreteMemberDataEc2 memberData, ISingleCheckSection section)
    {
        if (projectData == null || memberData == null || section == null)
        {
            return;
        }
        // Fatigue visibility comes from the code-dependent data when it is an IProjectDataEc.
        // Otherwise this is null and fatigue is shown; a null projData likewise shows fire
        // resistance.
        IProjectDataEc projectDataEc = ((projData != null) ? projData.CodeDependentData : null) as IProjectDataEc;
        if (memberData.MemberType != MemberType.ContinuousBeam)
        {
            calculationSetup1DControl.ULSShearVisibility(show: true);
            calculationSetup1DControl.ULSTorsionVisibility((DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.ActualMemberType != MemberType.Girder);
            calculationSetup1DControl.ULSInteractionVisibility(show: true);
            // Deflection is offered only for Beam or Girder members, outside EN 1992-2, and not on
            // staged sections. Example: a Girder on a non-staged section with CodeEN1992_2 false
            // gives true.
            bool showDeflection = (memberData.MemberType == MemberType.Beam || memberData.MemberType == MemberType.Girder) && !projectData.CodeEN1992_2 && !(section is IStagedSection);
            // That true becomes false when the modeler does not report DEFLECTION and the setup's
            // deflection check is AverageInRange. A missing modeler or functionality list counts
            // as not reporting it.
            if ((DataContext as CalculationSetupDataVM).RcsModeler?.GetFunctionality()?.Any((RcsFuncion c) => c == RcsFuncion.DEFLECTION) != true && memberData.GetCalculationSetup().SLSBeamDeflectionCheck == DeflectionCheckType.AverageInRange)
            {
                showDeflection = false;
            }
            bool show = !(section is IStagedSection);
            // Brittle failure appears only for EN 1992-2 staged sections whose reinforcement has
            // tendons. The M-N-kappa diagram is hidden on any staged section.
            bool flag = projectData.CodeEN1992_2 && section is IStagedSection && section.ReinfSection.ExistTendon();
            calculationSetup1DControl.SLSDeflectionVisibility(showDeflection);
            calculationSetup1DControl.SLSBrittleFailureVisibility(flag);
            calculationSetup1DControl.MNKappaDiagramVisibility(show);
            calculationSetup1DControl.FatigueVisibility(projectDataEc?.FatigueCheck ?? true);
            calculationSetup1DControl.FireResistanceVisibility(projData?.FireResistanceCheck ?? true);
            // This option and the following ones up to design reinforcement are always hidden in
            // the 1D group.
            calculationSetup1DControl.LinearStressVisibility(show: false);
            calculationSetup1DControl.CrossSectionCharacteristicsVisibility(show: false);
            calculationSetup1DControl.ConcreteCoverVisibility(show: false);
            calculationSetup1DControl.CreepAndShrinkageVisibility(show: false);
            calculationSetup1DControl.LongtermLossesVisibility(show: false);
            calculationSetup1DControl.StateOfCrossSectionVisibility(show: false);
            calculationSetup1DControl.InitialStateOfCrossSectionVisibility(show: false);
            calculationSetup1DControl.DesignReinforcementVisibility(show: false);
            calculationSetup1DControl.FireResistanceVisibility(projData?.FireResistanceCheck ?? true);
        }
        else
        {
            // For slabs, shear and interaction are hidden only for the Flat type, while Select All
            // also skips them for FlatWithDropPanels.
            calculationSetup2DControl.ULSShearVisibility((DataContext as CalculationSetupDataEc2VM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.Flat);
            calculationSetup2DControl.ULSInteractionVisibility((DataContext as CalculationSetupDataEc2VM).MemberDataCalculationSetupVM.ActualTwoWaySlabType != TwoWaySlabType.Flat);
            calculationSetup2DControl.ULSFatigueVisibility(projectDataEc?.FatigueCheck ?? true);
            calculationSetup2DControl.FireResistanceVisibility(projData?.FireResistanceCheck ?? true);
        }
    }
}
