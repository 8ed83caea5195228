/*
 * Maps a ribbon state object to a WPF Visibility for one ribbon group, so that XAML bindings can
 * show or collapse each group of the ribbon. Convert reads the design code from the bound value.
 * It passes the value and the group, taken from the binding's ConverterParameter, to one of three
 * rule tables, one per code. Each table switches first on the controller state and then on the
 * group, and many branches also test the graph type, the member type, the SLS calculation type or
 * boolean flags on the value. Every table reports through an out flag whether the pair ended in
 * its fallback, and TestVisibilityConverter returns that flag; the class keeps no fields, so calls
 * need no order.
 */
using System;
using System.Windows;
using System.Windows.Data;
using GALVENO.StructModel.Structure;
using GALVENO.ConcServicePresentation;
using GALVENO.UI.Services.Concrete;
using GALVENO.Services.Setup;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Concrete.SingleCheckProject;
namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Declares VisibilityRibbon as the source type and Visibility as the target for designers and
    /// tools; WPF does not enforce it at run time, so a binding to another source type still
    /// reaches Convert.
    /// </summary>
    [ValueConversion(typeof(VisibilityRibbon), typeof(System.Windows.Visibility))]
    public class RibbonGroupBoxVisibilityConverter : IValueConverter
    {

        /// <summary>
        /// XAML creates converters declared as resources through a public parameterless
        /// constructor. This one does nothing and the class has no fields, so one shared instance
        /// can serve every group binding at once.
        /// </summary>
        public RibbonGroupBoxVisibilityConverter()
        {

        }

        /// <summary>
        /// Called by WPF whenever the bound ribbon state changes or the binding refreshes. Each
        /// ribbon group binds the same source with a different ConverterParameter and so gets its
        /// own answer. The result is whatever the code's rule table returns; a code with no table
        /// shows every group.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Group whose visibility is asked for. Because it arrives on each call rather than
            // being stored, one converter instance can answer for all groups.
            VisibilityGroupRibbonEnum visibilityGroup;
            // Receives the flag each rule table must assign to its out parameter; the binding only
            // gets the Visibility, and TestVisibilityConverter gives callers access to the flag
            // instead.
            bool visibilitiError;

            // Unboxing cast: the parameter must be a boxed VisibilityGroupRibbonEnum. A null
            // parameter throws NullReferenceException and any other type, such as plain text
            // written in XAML, throws InvalidCastException, so XAML has to pass a typed enum
            // value, for example through x:Static.
            visibilityGroup = (VisibilityGroupRibbonEnum)parameter;

            // Starting value only; each branch of the code switch below assigns its own result
            // before the return.
            Visibility visibilityGroupResult = Visibility.Collapsed;
            // The as cast yields null for anything that is not a VisibilityRibbon, such as null or
            // DependencyProperty.UnsetValue; reading Code in the next statement then throws
            // NullReferenceException, so the binding source has to hold a VisibilityRibbon.
            VisibilityRibbon visibilityRibbonValue = value as VisibilityRibbon;

            // The design code picks which table decides. The tables cover different sets of states
            // with different rules, so the same state and group can give different answers under
            // different codes.
            switch (visibilityRibbonValue.Code)
            {
                // EN uses the largest table, the only one with cases for fatigue, stress
                // limitation, creep and shrinkage, long-term losses and the cross-section state
                // views.
                case GALVENO.CountryCode.EN:
                    visibilityGroupResult = SettingsForEC2Code(visibilityRibbonValue,visibilityGroup,out visibilitiError);
                    break;

                // SIA has no cases for M-N-kappa, fatigue or stress limitation, so those states
                // end in that table's fallback and come back Collapsed with the flag set.
                case GALVENO.CountryCode.SIA:
                    visibilityGroupResult = SettingsForSIACode(visibilityRibbonValue, visibilityGroup, out visibilitiError);
                    break;

                // Under GFRP only the response, redistribution and M-N-kappa states can make a
                // group visible; its diagram states collapse every group.
                case GALVENO.CountryCode.GFRP:
                    visibilityGroupResult = SettingsForGFRPCode(visibilityRibbonValue, visibilityGroup, out visibilitiError);
                    break;

                // A code with no table shows every group, the opposite of the tables' fallbacks,
                // which collapse.
                default:
                    visibilityGroupResult = Visibility.Visible;
                    break;
            }
            // Returned boxed as object, as IValueConverter requires; WPF assigns it to the bound
            // group's Visibility property.
            return visibilityGroupResult;
        }

        /// <summary>
        /// Visibility never flows back into the ribbon state, so the conversion is one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            // NotSupportedException makes a TwoWay or OneWayToSource binding on this converter
            // fail when WPF tries to write back; bindings using it have to stay OneWay.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Rule table for the SIA code. It switches on the controller state, then on the group, and
        /// returns as soon as a branch decides. A state with no case, or a group missing from an
        /// inner switch that has no default, drops to the end, where the flag turns true and the
        /// group collapses. The UlsCheckResponse, Redistribution and UlsCheckInteraction blocks
        /// have no default, so for example RibbonTimeIntervals reaches that fallback from them.
        /// </summary>
        private System.Windows.Visibility SettingsForSIACode(VisibilityRibbon visibilityRibbon, VisibilityGroupRibbonEnum visibilityGroupRibbonEnum,out bool visibilitiError)
        {
            // Every out parameter must be assigned before any return; clearing it here means all
            // early returns below report the pair as handled, and only the end of the method sets
            // it true.
            visibilitiError = false;
            // ControlerState is the view the controller currently shows; it selects which block of
            // group rules applies.
            switch (visibilityRibbon.ControlerState)
            {
                // Both diagram states share one block that rules only on the combination and
                // capacity groups; every other group, View included, reaches the default and
                // collapses.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // Needs accidental combinations to exist and the capacity result to be
                        // off. Example: ExistAccidentalCombi true with CapacitySectionResult false
                        // gives Visible; ExistAccidentalCombi false, or CapacitySectionResult
                        // true, gives Collapsed.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            if (!visibilityRibbon.ExistAccidentalCombi || visibilityRibbon.CapacitySectionResult)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Depends only on SlabSection: a section that is not a slab shows the
                        // capacity type group, a slab hides it, whatever the capacity result flag
                        // holds.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                            if (!visibilityRibbon.SlabSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // These three show while CapacitySectionResult is false and hide once it
                        // is true, the reverse of the two groups below, so the two sets swap
                        // places when that flag toggles.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            if (!visibilityRibbon.CapacitySectionResult)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Shown only when CapacitySectionResult is true. With the three groups
                        // above, exactly one of the two sets is visible in the diagram states at
                        // any moment.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                            if (!visibilityRibbon.CapacitySectionResult)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Groups not named above collapse here with the flag still false, so in
                        // the diagram states they count as handled.
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }
                // Response and redistribution share the richest set of rules, most of them driven
                // by PresentaionGraphs, the kind of graph on screen. There is no default, so a
                // group missing from the cases, such as RibbonGroupMNKappaType or
                // RibbonTimeIntervals, leaves through the break below and is flagged.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // Strain group shows for the 3D and vector views. Example: VectorDiagram
                        // gives Visible, StressStrainDiagram gives Collapsed.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Inverse test: the stress group shows for any graph type except the
                        // stress-strain and resultant-forces diagrams, so Graphs3D, VectorDiagram
                        // and CrosssectionOnly all give Visible.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Checked directions show only for EdgeExposedPart members; every other
                        // member type collapses the group whatever graph is drawn.
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Extreme labels appear only on the stress-strain diagram.
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Same single-graph test as the extreme labels, so in this block both
                        // groups appear and disappear together.
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Resultant forces show for Graphs3D or ResultantForcesDiagram;
                        // VectorDiagram and StressStrainDiagram hide them.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // View settings need the 3D graph; any other graph type collapses them.
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // The View group does not depend on any flag in this state.
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        // Result labels use the strain group's 3D-or-vector test, so the two
                        // groups share visibility.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Tied to Graphs3D alone, matching the view settings group.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Cross-section group shows for Graphs3D or StressStrainDiagram. Example:
                        // ResultantForcesDiagram gives Collapsed, StressStrainDiagram gives
                        // Visible.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Two gates in order: StageCrossSection must be true, then the graph must
                        // be neither stress-strain nor resultant forces. Example:
                        // StageCrossSection true with Graphs3D gives Visible; true with
                        // StressStrainDiagram gives Collapsed; false gives Collapsed for any
                        // graph.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            // Reached only with a staged cross section; this graph test is the
                            // same one the stress group uses.
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Crack width point, ground crack settings and stiffness have their own
                        // rules in the SLS states; in this block they stay hidden.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            return Visibility.Collapsed;
                        // Unlike the diagram states, only ExistAccidentalCombi counts here;
                        // CapacitySectionResult plays no part.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            if (!visibilityRibbon.ExistAccidentalCombi)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Fatigue combinations stay hidden; no SIA state returns Visible for this
                        // group.
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        // Named explicitly so these groups collapse without setting the flag.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSectionPointsExport:
                            return Visibility.Collapsed;
                    }
                    // Reached only by groups absent from the cases above; control leaves the outer
                    // switch and the method's end flags the pair.
                    break;

                // Shear shows only the action result combination group, and only when accidental
                // combinations exist; all other groups collapse with the flag false.
                case ConcServicePresentStateEnum.UlsCheckShear:
                    if (visibilityGroupRibbonEnum == VisibilityGroupRibbonEnum.RibbonGroupActResultCombi)
                    {
                        if (!visibilityRibbon.ExistAccidentalCombi)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                // Torsion uses the same single-group rule as shear.
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    if (visibilityGroupRibbonEnum == VisibilityGroupRibbonEnum.RibbonGroupActResultCombi)
                    {
                        if (!visibilityRibbon.ExistAccidentalCombi)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                // Interaction repeats the response rules and also names RibbonGroupMNKappaType, so
                // that group collapses here without the flag; RibbonTimeIntervals is still missing
                // and, with no default, reaches the fallback.
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Same inverse rule as in response: hidden only for the stress-strain and
                        // resultant-forces diagrams.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Member type decides alone, as in response.
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view or the resultant-forces diagram; the vector and stress-strain
                        // diagrams hide this group.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Unconditional, as in every block of this table that names the View
                        // group.
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Shows with Graphs3D or StressStrainDiagram, as in response.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Staged cross section first, then the graph test; both must pass for
                        // Visible.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            return Visibility.Collapsed;
                        // Naming this group is the only difference from the response block and
                        // keeps it out of the fallback.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                            return Visibility.Collapsed;
                        // Depends on ExistAccidentalCombi alone, as in shear and torsion.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            if (!visibilityRibbon.ExistAccidentalCombi)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        // Combination selector, capacity and export groups stay hidden in
                        // interaction.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSectionPointsExport:
                            return Visibility.Collapsed;
                    }
                    // Only groups absent from the cases above arrive here and go on to the
                    // fallback.
                    break;

                // Crack width state: most graph groups follow a 3D-or-vector or 3D-only test here,
                // and the stress group changes meaning from the response rule. This switch ends in
                // a default, so no group from this state reaches the fallback.
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            // View settings follow the 3D view, as in the other states.
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Edge-exposed members only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Strain group: 3D or vector view, written here as a negated test with the
                        // same outcome as in response.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Here stress shows only for Graphs3D or VectorDiagram, while in response
                        // it shows for everything but the stress-strain and resultant-forces
                        // diagrams. Example: CrosssectionOnly gives Visible in response but
                        // Collapsed here.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Result labels share the strain group's rule.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Results graph only with the 3D view.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Crack width point group shows only with Graphs3D; in response and
                        // interaction it is hidden outright.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Unlike response, only Graphs3D shows the cross-section group;
                        // StressStrainDiagram no longer does.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Ground crack settings depend on the member type alone: only
                        // EdgeExposedPart shows them.
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Needs an elastic SLS calculation and a cross section that is not staged.
                        // Example: ElasticalCalculation with StageCrossSection false gives
                        // Visible; ElasticalCalculation with StageCrossSection true, or any other
                        // calculation type, gives Collapsed.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Depends only on StageCrossSection, with no graph test. Since stiffness
                        // needs that flag false and this group needs it true, the two are never
                        // visible together.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Stress-strain relation, resultant forces and extreme labels belong to
                        // the response views and stay hidden here.
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        // Accidental combinations stay hidden in crack width, unlike the ULS
                        // states.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Any group not named above collapses with the flag false.
                        default:
                            return Visibility.Collapsed;
                    }

                // Stiffness returns the same value as the crack width block for every group: the
                // cases match one for one, and groups named only in one block collapse through the
                // other's default.
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Crack width point again needs the 3D view.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Same two gates as crack width: elastic calculation first, then
                        // StageCrossSection false.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        // Combination selector is named here but not in crack width; both end
                        // Collapsed, so the outcome is the same.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }

                // States where SIA shows no ribbon groups; every group collapses and the flag
                // stays false.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                case ConcServicePresentStateEnum.LinearStress:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    return Visibility.Collapsed;

            }
            // Fallback for states with no case above, such as MNKappaDiagram, CheckFatigue or
            // SlsCheckStressLimitation, and for groups missing from a block without a default. The
            // pair is flagged as unhandled while the group is hidden, so an unexpected combination
            // collapses the group instead of showing it.
            visibilitiError = true;
            return Visibility.Collapsed;
            
        }

        /// <summary>
        /// Rule table for the EN code, in two regions: check diagrams and responses, then beam
        /// analysis. It adds states the SIA table lacks and names a list of input and setup states
        /// that break out and end in the fallback with the flag set. The CheckFatigue block is the
        /// only inner switch here without a default.
        /// </summary>
        private System.Windows.Visibility SettingsForEC2Code(VisibilityRibbon visibilityRibbon, VisibilityGroupRibbonEnum visibilityGroupRibbonEnum,out bool visibilitiError)
        {
            // Assigned first so every early return below leaves the flag false.
            visibilitiError = false;
            switch (visibilityRibbon.ControlerState)
            {
                #region CheckDiagram/CheckResponse
                // Diagram states use the SIA rules unchanged: the combination and capacity groups
                // hinge on ExistAccidentalCombi, CapacitySectionResult and SlabSection, and the
                // default hides the rest.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            // Example: ExistAccidentalCombi true and CapacitySectionResult true
                            // gives Collapsed, because the second operand of the or is true.
                            if (!visibilityRibbon.ExistAccidentalCombi || visibilityRibbon.CapacitySectionResult)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Non-slab sections show the capacity type group; slabs hide it.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                            if (!visibilityRibbon.SlabSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Visible while the capacity result is off, the reverse of the next two
                        // groups.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            if (!visibilityRibbon.CapacitySectionResult)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Visible only while the capacity result is on.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                            if (!visibilityRibbon.CapacitySectionResult)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Unnamed groups collapse without the flag.
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }
                // Same graph rules as SIA, but this block also names CombinationSelector and
                // MNKappaType and ends in a default, so no group from response or redistribution
                // reaches the fallback.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // 3D or vector view shows strain.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Hidden only for the stress-strain and resultant-forces diagrams.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Edge-exposed members only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Extreme labels and the stress-strain relation both follow the
                        // stress-strain diagram.
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view or the resultant-forces diagram.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view only.
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        // Same test as the strain group.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view only, like the view settings.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view or the stress-strain diagram.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Staged cross section first; then hidden for the stress-strain and
                        // resultant-forces diagrams. Example: staged with VectorDiagram gives
                        // Visible, not staged gives Collapsed.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // SLS-only groups stay hidden in ULS response.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            return Visibility.Collapsed;
                        // Combination selector is hidden here; in this table only linear stress
                        // and the cross-section state views return Visible for it.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        // Depends on ExistAccidentalCombi alone.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            if (!visibilityRibbon.ExistAccidentalCombi)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Fatigue combinations show only in CheckFatigue, the one EN state that
                        // returns Visible for this group.
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        // The M-N-kappa selector shows only in the M-N-kappa state.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Remaining groups collapse with the flag false.
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }

                // Shear and torsion keep the SIA rule: only the action result combination group
                // can show, and only when accidental combinations exist.
                case ConcServicePresentStateEnum.UlsCheckShear:
                    if (visibilityGroupRibbonEnum == VisibilityGroupRibbonEnum.RibbonGroupActResultCombi)
                    {
                        if (!visibilityRibbon.ExistAccidentalCombi)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                // Same as shear.
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    if (visibilityGroupRibbonEnum == VisibilityGroupRibbonEnum.RibbonGroupActResultCombi)
                    {
                        if (!visibilityRibbon.ExistAccidentalCombi)
                            return Visibility.Collapsed;
                        else
                            return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                // Interaction matches response and also names RibbonTimeIntervals, which only the
                // long-term losses state shows.
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // Strain group: 3D or vector view.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Same inverse stress rule as response.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Two gates, same as response.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            return Visibility.Collapsed;
                        // Time intervals stay hidden outside long-term losses.
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        // Visible only when accidental combinations exist.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            if (!visibilityRibbon.ExistAccidentalCombi)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Unnamed groups collapse without the flag.
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }

                // Fatigue uses the response graph rules but swaps the combination groups:
                // accidental combinations hide and the fatigue combination group shows with no
                // condition. The switch has no default, so groups it does not name, such as
                // RibbonGroupCombinationSelector, RibbonGroupMNKappaType or RibbonTimeIntervals,
                // break out to the fallback and set the flag.
                case ConcServicePresentStateEnum.CheckFatigue:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // 3D or vector view shows strain, as in response.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Hidden only for the stress-strain and resultant-forces diagrams.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Staged cross section, then the same graph test as the stress group.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Accidental combinations hide here even when they exist, together with
                        // the SLS-only groups.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        // Unconditional in this state.
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Visible;
                        // Capacity and export groups stay hidden in fatigue.
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSectionPointsExport:
                            return Visibility.Collapsed;
                    }
                    // Reached only by groups missing from the fatigue cases; the flag is then set
                    // at the end of the method.
                    break;

                // EN crack width refines the SIA rules: the cross-section group also shows for
                // CrosssectionOnly, the ground crack settings need the refined subgrade cracks
                // graph as well as an edge-exposed member, the stiffness group also needs a 3D or
                // vector graph, and the cross-section points export shows.
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // Unconditional.
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        // 3D view only.
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Edge-exposed members only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D or vector view.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Unlike response, stress shows only for the 3D or vector view.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Same test as strain.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view only.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Crack width point group needs Graphs3D.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Example: CrosssectionOnly gives Visible here, while the stress
                        // limitation and stiffness states hide the group for that graph type
                        // because they test Graphs3D alone.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.CrosssectionOnly))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Both conditions must hold. Example: EdgeExposedPart with
                        // RefinedCracksInSubgrade gives Visible; EdgeExposedPart with Graphs3D
                        // gives Collapsed, as does any other member type with any graph.
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart
                                || visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.RefinedCracksInSubgrade)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Three gates in order: elastic calculation, StageCrossSection false, then
                        // a 3D or vector graph.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                            {
                                // Example: elastic, not staged and VectorDiagram returns Visible
                                // here; the same with StressStrainDiagram skips this return and
                                // falls to the Collapsed below.
                                if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                    || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                    return Visibility.Visible;
                            }
                            // Covers a staged cross section and any graph outside the 3D and
                            // vector views.
                            return Visibility.Collapsed;
                        // Depends only on StageCrossSection, so stiffness and type of results are
                        // never visible together.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // The cross-section points export shows with no condition here and in
                        // stress limitation, and nowhere else in this table.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSectionPointsExport:
                            return Visibility.Visible;
                        // Response-only groups stay hidden.
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        // Time intervals belong to long-term losses.
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Collapsed;
                        // Combination selectors stay hidden in crack width.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        // M-N-kappa and capacity groups stay hidden.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Remaining groups collapse without the flag.
                        default:
                            return Visibility.Collapsed;
                    }

                // The M-N-kappa state shows View and its own type selector with no condition, plus
                // the graph groups driven by the 3D or vector view; the analysis groups named
                // below stay hidden.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    switch (visibilityGroupRibbonEnum)
                    { 
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        // Only this state shows the M-N-kappa type selector.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                            return Visibility.Visible;
                        // 3D view only.
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Strain and stress both follow the 3D-or-vector test here.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view only.
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Crack width point group needs Graphs3D.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Here the cross-section group follows the 3D-or-vector test rather than
                        // the 3D-only or stress-strain tests used in other states.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Checked directions hide here whatever the member type, unlike the
                        // response and SLS states.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Unnamed groups collapse without the flag.
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }
                // Stress limitation uses the SIA crack width rules, namely a 3D-only cross
                // section, member-only ground crack settings and two-gate stiffness, and adds the
                // cross-section points export.
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Graphs3D only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Graphs3D only; CrosssectionOnly hides the group here.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Member type alone decides, unlike EN crack width, which also needs the
                        // refined subgrade graph.
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Elastic calculation first, then StageCrossSection false; no graph test
                        // here, unlike EN crack width.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Staged cross section only.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Points export with no condition.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSectionPointsExport:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Hidden in stress limitation.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }

                // Stiffness uses the stress limitation rules, except that the cross-section points
                // export reaches the default and collapses.
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Edge-exposed members only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Same two gates as stress limitation.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        // M-N-kappa and capacity groups stay hidden.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }

                #endregion CheckDiagram/CheckResponse

                #region BeamAnalysis
                // Advanced analysis hides every group with the flag false.
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                    return Visibility.Collapsed;

                // Creep and shrinkage shows only the View group.
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                    if (visibilityGroupRibbonEnum == VisibilityGroupRibbonEnum.RibbonGroupView)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                // Linear stress follows the stress limitation graph rules but hides the stiffness
                // group, and it is one of the two places where the combination selector shows.
                case ConcServicePresentStateEnum.LinearStress:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            // Edge-exposed members only.
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Graphs3D only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Hidden here regardless of the calculation type or staging.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            return Visibility.Collapsed;
                        // Staged cross section only.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Collapsed;
                        // Visible with no condition.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }
                // Long-term losses share the stress limitation rules for the graph groups and add
                // the time intervals group, which no other EN state shows.
                case ConcServicePresentStateEnum.LongTermLosses:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Elastic calculation, then a cross section that is not staged.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Staged cross section only.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            return Visibility.Collapsed;
                        // Visible with no condition.
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }

                // Current and initial cross-section state share one block: graph rules like linear
                // stress, a stiffness rule like stress limitation, and the combination selector
                // shown.
                case ConcServicePresentStateEnum.StateOfCrossSection:
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Graphs3D only.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Elastic calculation, then a cross section that is not staged.
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            if (visibilityRibbon.TypeOfSLSCalculation != TypeOfSLSCalculation.ElasticalCalculation)
                                return Visibility.Collapsed;
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Staged cross section only.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:

                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonTimeIntervals:
                            return Visibility.Collapsed;
                        // Visible with no condition, as in linear stress.
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        default:
                            return Visibility.Collapsed;
                    }
                #endregion BeamAnalysis

                // Navigation and document states show no groups; the flag stays false.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.BriefDocument:
                case ConcServicePresentStateEnum.BriefDocumentAll:
                case ConcServicePresentStateEnum.SummaryDocumentAll:
                case ConcServicePresentStateEnum.DetailedDocumentAll:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    return Visibility.Collapsed;

                // The tendon view also collapses every group without the flag.
                case ConcServicePresentStateEnum.CssTendon:
                    return Visibility.Collapsed;
                // Input, setup and summary states break rather than return, so they reach the
                // fallback and are flagged, while the group still collapses.
                case ConcServicePresentStateEnum.MemberData:
                case ConcServicePresentStateEnum.ColumnData:
                case ConcServicePresentStateEnum.BeamData:
                case ConcServicePresentStateEnum.TimeAxis:
                case ConcServicePresentStateEnum.ActionStages:
                case ConcServicePresentStateEnum.SectionLoad:
                case ConcServicePresentStateEnum.ColumnLoads:
                case ConcServicePresentStateEnum.BeamLoads:
                case ConcServicePresentStateEnum.CalcSetup:
                case ConcServicePresentStateEnum.UlsCheck:
                case ConcServicePresentStateEnum.UlsCheckLateralShear:
                case ConcServicePresentStateEnum.SlsCheck:
                case ConcServicePresentStateEnum.SlsCheckDeflections:
                case ConcServicePresentStateEnum.SlsCheckBrittleFailure:
                case ConcServicePresentStateEnum.UlsDetailing:
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                case ConcServicePresentStateEnum.ConcreteCover:
                case ConcServicePresentStateEnum.Initials:
                case ConcServicePresentStateEnum.CheckAll:
                case ConcServicePresentStateEnum.RebuildProject:
                case ConcServicePresentStateEnum.Materials:
                    break;
            }
            // Fallback for the states that break above, for states absent from the switch, and for
            // groups missing from the CheckFatigue block.
            visibilitiError = true;
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Rule table for the GFRP code. Every inner switch here has a default, so the flag is set
        /// only by the outer default, for states with no case at all.
        /// </summary>
        private System.Windows.Visibility SettingsForGFRPCode(VisibilityRibbon visibilityRibbon, VisibilityGroupRibbonEnum visibilityGroupRibbonEnum,out bool visibilitiError)
        {
            // Cleared first so every return below except the outer default leaves it false.
            visibilitiError = false;
            // Only three state blocks can show anything; the rest collapse.
            switch (visibilityRibbon.ControlerState)
            {
                // The combination and capacity groups are named, but every branch, default
                // included, collapses, so nothing shows in the diagram states under GFRP.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                            return Visibility.Collapsed;
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }
                // Response and redistribution use the EN graph rules, but the accidental
                // combination group is hidden outright instead of depending on
                // ExistAccidentalCombi.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (visibilityGroupRibbonEnum)
                    {
                        // 3D or vector view shows strain.
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram)
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        // Hidden only for the stress-strain and resultant-forces diagrams.
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                            if (visibilityRibbon.SectionMemberType != MemberType.EdgeExposedPart)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.StressStrainDiagram)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D view or the stress-strain diagram.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Staged cross section first, then the stress group's graph test.
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                            if (!visibilityRibbon.StageCrossSection)
                                return Visibility.Collapsed;
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.StressStrainDiagram
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.ResultantForcesDiagram))
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCracksInGroundSetting:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupStiffness:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                            return Visibility.Collapsed;
                        // The M-N-kappa selector belongs to the M-N-kappa state.
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                            return Visibility.Collapsed;
                        // Hidden even when accidental combinations exist.
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                            return Visibility.Collapsed;
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        // Unnamed groups collapse without the flag.
                        default:
                            return Visibility.Collapsed;
                    }
                // M-N-kappa rules match the EN table.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    switch (visibilityGroupRibbonEnum)
                    {
                        case VisibilityGroupRibbonEnum.RibbonGroupView:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupMNKappaType:
                            return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupViewSetting:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStrain:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupStress:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsLabel:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))

                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupResultsGraph:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        case VisibilityGroupRibbonEnum.RibbonGroupCrackWidthPoint:
                            if (visibilityRibbon.PresentaionGraphs != TypeOfPresentaionGraphs.Graphs3D)
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // 3D or vector view, as in EN.
                        case VisibilityGroupRibbonEnum.RibbonGroupCrossSection:
                            if (!(visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.Graphs3D
                                || visibilityRibbon.PresentaionGraphs == TypeOfPresentaionGraphs.VectorDiagram))
                                return Visibility.Collapsed;
                            else
                                return Visibility.Visible;
                        // Checked directions and the analysis groups stay hidden.
                        case VisibilityGroupRibbonEnum.RibbonGroupCheckedDirections:
                        case VisibilityGroupRibbonEnum.RibbonGroupResultantForces:
                        case VisibilityGroupRibbonEnum.RibbonGroupLabelExtreme:
                        case VisibilityGroupRibbonEnum.RibbonGroupStressStrainRelationship:
                        case VisibilityGroupRibbonEnum.RibbonGroupTypeOfResults:
                        case VisibilityGroupRibbonEnum.RibbonGroupCombinationSelector:
                        case VisibilityGroupRibbonEnum.RibbonGroupActResultCombi:
                        case VisibilityGroupRibbonEnum.RibbonGroupActFatigueCombi:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityTypeResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityLoads:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityColorID:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacitySelectResult:
                        case VisibilityGroupRibbonEnum.RibbonGroupPointsExport:
                        case VisibilityGroupRibbonEnum.RibbonGroupCapacityGrid:
                            return Visibility.Collapsed;
                        default:
                            {
                                return Visibility.Collapsed;
                            }
                    }
                // These states have rules of their own in the other tables, but under GFRP they
                // hide every group without setting the flag.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                case ConcServicePresentStateEnum.LinearStress:
                case ConcServicePresentStateEnum.LongTermLosses:
                case ConcServicePresentStateEnum.StateOfCrossSection:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    return Visibility.Collapsed;
                // States with no case, such as CheckFatigue, MNKappa-free input states or
                // RibbonTimeIntervals-related long-term views, collapse and set the flag.
                default:
                    visibilitiError = true;
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs the same code dispatch as Convert on a typed ribbon state and group, but returns
        /// the out flag instead of the visibility. It gives true for a pair that ends in a table's
        /// fallback and false for one that a branch decided, so a caller can check which pairs a
        /// table handles.
        /// </summary>
        public bool TestVisibilityConverter(VisibilityRibbon visibilityRibbon, VisibilityGroupRibbonEnum visibilityGroupRibbonEnum)
        {
            // Starts true so a code with no table, which skips every case, reports the pair as
            // unhandled, whereas Convert shows every group for such a code.
            bool visibilitiError = true;
            // Same code switch as Convert; the visibility each table returns is discarded here.
            switch (visibilityRibbon.Code)
            {
                // Each call overwrites the flag through its out parameter.
                case GALVENO.CountryCode.EN:
                    SettingsForEC2Code(visibilityRibbon, visibilityGroupRibbonEnum, out visibilitiError);
                    break;

                case GALVENO.CountryCode.SIA:
                    SettingsForSIACode(visibilityRibbon, visibilityGroupRibbonEnum, out visibilitiError);
                    break;

                case GALVENO.CountryCode.GFRP:
                    SettingsForGFRPCode(visibilityRibbon, visibilityGroupRibbonEnum, out visibilitiError);
                    break;
            }
            // True means the pair reached a fallback or the code has no table.
            return visibilitiError;
        }
    }
}
