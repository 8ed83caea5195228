/*
 * Code-behind for a WPF panel of calculation options, laid out as rows that each pair a check box
 * with a second named element and a line element. The owner calls the public visibility methods to
 * show or collapse whole rows. When the panel loads, it hides the lateral shear row. Checked and
 * Unchecked events go through InvokeEvent, which raises a property change on the
 * MemberDataCalculationSetup held as the DataContext, but only when the event sender is a
 * CalculationSetup1DControl.
 */
namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Interaction logic for CalculationSetup1DControl.xaml
/// </summary>
public partial class CalculationSetup1DControl : ObjectPresentationControl
{
    /// <summary>
    /// InitializeComponent builds the XAML tree and assigns the named element fields, so it must
    /// run before any visibility method below; called earlier, those fields would still be null.
    /// </summary>
    public CalculationSetup1DControl() => this.InitializeComponent();

    /// <summary>
    /// Every visibility method follows this pattern: one flag drives all three elements of a row,
    /// so the check box, its name element and its line appear or go away together. false gives
    /// Collapsed rather than Hidden, which removes the row from layout so later rows move up.
    /// </summary>
    public void ULSShearVisibility(bool visible)
    {
        this.CheckBoxULSShear.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxULSShearName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        // The line elements are numbered by row, not in order, so this row uses Line1, deflection
        // uses Line8 and stiffness uses Line12; keep each number matched to its row when editing.
        this.Line1.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void ULSTorsionVisibility(bool visible)
    {
        this.CheckBoxULSTorsion.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxULSTorsionName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line2.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void ULSInteractionVisibility(bool visible)
    {
        this.CheckBoxULSInteraction.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxULSInteractionName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line3.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void SLSStiffnessVisibility(bool visible)
    {
        // These element names use a lower-case "stiffnesses", and deflection and stress limitation
        // do the same, so match this casing when referring to them.
        this.CheckBoxSLSstiffnesses.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxSLSstiffnessesName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line12.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void SLSDeflectionVisibility(bool visible)
    {
        this.CheckBoxSLSdeflection.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxSLSdeflectionName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line8.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void SLSBrittleFailureVisibility(bool visible)
    {
        this.CheckBoxSLSBrittleFailure.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxSLSBrittleFailureName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line9.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Runs on each Loaded event and sets the lateral shear row to Hidden every time, so anything
    /// that showed that row earlier is reset whenever the control loads.
    /// </summary>
    private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
    {
        // Hidden, unlike the Collapsed used elsewhere, keeps the row's space in the layout, so the
        // rows around it stay where they are while this row is not shown.
        this.CheckBoxULSLateralShear.Visibility = Visibility.Hidden;
        this.CheckBoxULSLateralShearName.Visibility = Visibility.Hidden;
        this.Line4.Visibility = Visibility.Hidden;
    }
    public void SLSStressLimitationVisibility(bool visible)
    {
        this.CheckBoxSLSstressLimitation.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxSLSstressLimitationName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line6.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void MNKappaDiagramVisibility(bool visible)
    {
        this.CheckBoxMNKappaDiagram.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxMNKappaDiagramName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line13.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void FatigueVisibility(bool visible)
    {
        this.CheckBoxFatigue.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxFatigueName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line5.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void LinearStressVisibility(bool visible)
    {
        this.CheckBoxLinearStress.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxLinearStressName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line14.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void CrossSectionCharacteristicsVisibility(bool visible)
    {
        this.CheckBoxCrossSectionCharacteristics.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxCrossSectionCharacteristicsName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line15.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void ConcreteCoverVisibility(bool visible)
    {
        this.CheckBoxConcreteCover.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxConcreteCoverName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line16.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void CreepAndShrinkageVisibility(bool visible)
    {
        this.CheckBoxCreepAndShrinkage.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxCreepAndShrinkageName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line17.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Like the other methods here, calling it twice with the same flag just sets the same values
    /// again, so the owner can reapply a configuration without tracking earlier calls.
    /// </summary>
    public void LongtermLossesVisibility(bool visible)
    {
        this.CheckBoxLongtermLosses.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxLongtermLossesName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line18.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void StateOfCrossSectionVisibility(bool visible)
    {
        this.CheckBoxStateCrossSection.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxStateCrossSectionName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line19.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// The initial state row is separate from the StateOfCrossSectionVisibility row above, with its
    /// own check box and Line20, so each can be shown or collapsed without the other.
    /// </summary>
    public void InitialStateOfCrossSectionVisibility(bool visible)
    {
        this.CheckBoxInitialStateCrossSection.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxInitialStateCrossSectionName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line20.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void DesignReinforcementVisibility(bool visible)
    {
        this.CheckBoxDesignReinforcement.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxDesignReinforcementName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line21.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void FireResistanceVisibility(bool visible)
    {
        this.CheckBoxFireResistance.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.CheckBoxFireResistanceName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        this.Line22.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Checked and Unchecked both use the same path and pass the same name, so the bound setup is
    /// notified the same way whichever direction the box changes.
    /// </summary>
    private void UserControl_Checked(object sender, RoutedEventArgs e) => this.InvokeEvent(sender, string.Empty);

    private void UserControl_Unchecked(object sender, RoutedEventArgs e) => this.InvokeEvent(sender, string.Empty);

    /// <summary>
    /// The name argument is given unchanged to NotifyPropertyChanged; both callers here pass
    /// string.Empty.
    /// </summary>
    private void InvokeEvent(object sender, string name)
    {
        // The call happens only when sender is a CalculationSetup1DControl and its DataContext is
        // a MemberDataCalculationSetup. A null DataContext also fails the type test, so the
        // separate null check does not change the result. If the sender is some other element,
        // such as an inner check box, nothing is raised.
        if (sender is CalculationSetup1DControl && (sender as CalculationSetup1DControl).DataContext != null
            && (sender as CalculationSetup1DControl).DataContext is MemberDataCalculationSetup)
        {
            ((sender as CalculationSetup1DControl).DataContext as MemberDataCalculationSetup).NotifyPropertyChanged(name);
        }
    }
}
}
