/*
 * Decides whether a diagram button is shown by turning a ViewVisibilityButton and a
 * TypeOfPresentaionGraphs value into Visible or Collapsed for WPF bindings. Convert and
 * IsButtonAvailable both branch on the button's Code and hand off to one of three static tables,
 * for EC2, SIA and GFRP. Each table looks first at the button's ControlerState and then, for some
 * states, at the graph type. A few entries also read other properties of the button, such as
 * StageCrossSection, ShortResults, SectionMemberType, MemberData and ProjectDataConcrete. The
 * class keeps no fields, so each result depends only on the arguments of that call.
 */
using GALVENO.ConcServicePresentation;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// The attribute only records the expected source and target types for designers and tooling.
    /// Convert does not check it, so a binding that supplies another type is not caught here but
    /// fails at the cast or member access inside Convert.
    /// </summary>
    [ValueConversion(typeof(ViewVisibilityButton), typeof(System.Windows.Visibility))]
    public class ViewVisibilityButtonConverter : IValueConverter
    {
        /// <summary>
        /// A public parameterless constructor is what lets XAML create the converter declaratively,
        /// for example as an element in a resource dictionary, without any arguments.
        /// </summary>
        public ViewVisibilityButtonConverter()
        {
        }

        /// <summary>
        /// The binding supplies the button state as value and the graph type as ConverterParameter.
        /// The result is a boxed System.Windows.Visibility, which WPF applies directly to the
        /// target's Visibility property. The same tables also answer IsButtonAvailable, so a change
        /// to a table affects both callers.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Precondition: the converter parameter must be a boxed TypeOfPresentaionGraphs value.
            // An explicit unboxing cast only accepts that exact enum type, so a string written in
            // XAML such as "PDiagram" must first be turned into the enum, for example through
            // x:Static.
            TypeOfPresentaionGraphs typeOfPresentaionGraphs = (TypeOfPresentaionGraphs)parameter;

            System.Windows.Visibility visibility;
            bool visibilitiError;

            // Precondition: the bound value must be a ViewVisibilityButton. Its Code property
            // selects the table, and the table methods read its other properties.
            ViewVisibilityButton visibilityButton = value as ViewVisibilityButton;
            // Each country code has its own table because the same ControlerState and graph type
            // can give different answers. For example, under CreepAndShrinkage the SteelDiagram
            // button is Visible for SIA but Collapsed for EC2.
            switch (visibilityButton.Code)
            {
                case CountryCode.EC2:
                    visibility =SettingsForEC2Code(visibilityButton, typeOfPresentaionGraphs, out visibilitiError);
                    break;
                case CountryCode.SIA:
                    visibility =SettingsForSIACode(visibilityButton, typeOfPresentaionGraphs, out visibilitiError);
                    break;
                case CountryCode.GFRP:
                    visibility =SettingsForGFRPCode(visibilityButton, typeOfPresentaionGraphs, out visibilitiError);
                    break;
                // Any Code other than the three handled here makes the button Visible, whatever
                // the state or graph type. IsButtonAvailable returns false for the same codes, so
                // the two entry points disagree on unknown codes.
                default:
                    visibility = System.Windows.Visibility.Visible;
                    break;
            }

            return visibility;
        }

        /// <summary>
        /// Bindings that use this converter must stay one-way. ConvertBack throws instead of
        /// turning a Visibility back into a button state.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SIA rules. A state with a graph-specific table returns from inside its inner switch. A
        /// state listed in the collapsed group returns Collapsed for every graph type. Any state
        /// not named in the outer switch reaches the final Visible return.
        /// </summary>
        private static System.Windows.Visibility SettingsForSIACode(ViewVisibilityButton visibilityButton, TypeOfPresentaionGraphs typeOfPresentaionGraphs, out bool visibilitiError)
        {
            // An out parameter must be assigned before the method returns. Setting it first covers
            // every early return that follows.
            visibilitiError = false;
            switch (visibilityButton.ControlerState)
            {
                // These two states return Collapsed before the graph type is looked at, so every
                // button is hidden in them.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    return System.Windows.Visibility.Collapsed;
                // Under crack-width checking the answer depends on the graph type and, for three
                // graphs, also on two flags of the button.
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    switch (typeOfPresentaionGraphs)
                    {
                        // VMyDiagram, VMzDiagram and MNMyDiagramDesign are shown only when
                        // StageCrossSection and ShortResults are both false. For example,
                        // StageCrossSection = false and ShortResults = true gives Collapsed.
                        case TypeOfPresentaionGraphs.VMyDiagram:
                            if (visibilityButton.StageCrossSection == false && visibilityButton.ShortResults == false)
                            {
                                return System.Windows.Visibility.Visible;
                            }

                            return System.Windows.Visibility.Collapsed;

                        case TypeOfPresentaionGraphs.VMzDiagram:
                            if (visibilityButton.StageCrossSection == false && visibilityButton.ShortResults == false)
                            {
                                return System.Windows.Visibility.Visible;
                            }

                            return System.Windows.Visibility.Collapsed;

                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                            if (visibilityButton.StageCrossSection == false && visibilityButton.ShortResults == false)
                            {
                                return System.Windows.Visibility.Visible;
                            }

                            return System.Windows.Visibility.Collapsed;
                        // These graph types are hidden under SIA crack-width checking no matter
                        // what the flags say.
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                            return System.Windows.Visibility.Collapsed;
                        // The shear short-result diagrams and the crack-width diagram are the only
                        // graph types shown without any condition in this state.
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    // Reached only when the graph type matches none of the cases above. The break
                    // leaves the outer switch, so such a value ends at the final Visible return
                    // instead of being hidden.
                    break;
                // For response and redistribution only the two P diagrams and the two V
                // short-result diagrams are shown. Every other listed graph type is hidden.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Shear and torsion checks hide every button, whatever the graph type.
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    return System.Windows.Visibility.Collapsed;
                // Interaction uses the same split as UlsCheckResponse. P, PCompression and the two
                // V short-result diagrams are shown, and every other listed type is hidden.
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Under stiffness checking the two V short-result diagrams are the only graph
                // types shown.
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Here the pattern is turned around compared with the states above. The full MN
                // design and check diagrams, crack width, steel and the two V diagrams are shown,
                // while the P, short-result and concrete stress diagrams are hidden.
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // These overview, document and input states hide every button. In the SIA table
                // LinearStress and CrossSectionCharacteristics are in this group, but the EC2
                // table gives them graph-specific rules.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                case ConcServicePresentStateEnum.LinearStress:
                case ConcServicePresentStateEnum.BriefDocumentAll:
                case ConcServicePresentStateEnum.SummaryDocumentAll:
                case ConcServicePresentStateEnum.DetailedDocumentAll:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.Materials:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:

                    return System.Windows.Visibility.Collapsed;
                // Any state without a case here, for example MNKappaDiagram or CheckFatigue, falls
                // through to the Visible return below.
                default:
                    break;
            }

            // Both the states that reach the default and the graph types left unmatched by an
            // inner switch end here as Visible.
            visibilitiError = false;
            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// EC2 rules. The layout matches the SIA table, but there are more states with their own
        /// graph tables. Only the crack-width state reads the button's member and project data.
        /// </summary>
        private static System.Windows.Visibility SettingsForEC2Code(ViewVisibilityButton visibilityButton, TypeOfPresentaionGraphs typeOfPresentaionGraphs, out bool visibilitiError)
        {
            visibilitiError = false;

            switch (visibilityButton.ControlerState)
            {
                // As in the SIA table, these two states hide every button before the graph type is
                // looked at.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    return System.Windows.Visibility.Collapsed;

                // Under EC2 crack-width checking almost every graph type is hidden. Only the two V
                // short-result diagrams are shown without condition, and two other entries depend
                // on the member and project data.
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                            return System.Windows.Visibility.Collapsed;
                        // MNMyDiagramShortResult is shown only for members whose SectionMemberType
                        // is ECmWithKey. For example, SCMWal gives Collapsed here even though
                        // UnknownNeeded below accepts SCMWal.
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                            if (visibilityButton.SectionMemberType != MemberType.ECmWithKey)
                            {
                                return System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                return System.Windows.Visibility.Visible;
                            }

                        // These two short-result diagrams are shown under crack-width checking for
                        // every member type.
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                            return System.Windows.Visibility.Visible;

                        // UnknownNeeded is shown only when four conditions all hold: the member
                        // type is ECmWithKey or SCMWal, MemberData implements
                        // IConcreteMemberDataEc2, its tightness class is EXC3 or EXC4, and
                        // ProjectDataConcrete implements IProjectDataConcreteEc2 with CodeEN1992_3
                        // set. If any one fails, the result is Collapsed.
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            if (visibilityButton.SectionMemberType == MemberType.ECmWithKey || visibilityButton.SectionMemberType == MemberType.SCMWal)
                            {
                                // The null check and the type test together guard the casts in the
                                // next line. An `is` test is already false for null, so the
                                // outcome would be the same without the explicit null check.
                                if (visibilityButton.MemberData != null && visibilityButton.MemberData is GALVENO.Services.MemberData.Concrete.Ec2.IConcreteMemberDataEc2)
                                {
                                    // The member data is cast twice, once for each tightness value
                                    // compared. For example, EXC3 continues to the project check,
                                    // while any other class skips the inner block and reaches the
                                    // Collapsed return after the nested ifs.
                                    if ((visibilityButton.MemberData as GALVENO.Services.MemberData.Concrete.Ec2.IConcreteMemberDataEc2).ClassificationOfTightness == TightnessClass.EXC3 || (visibilityButton.MemberData as GALVENO.Services.MemberData.Concrete.Ec2.IConcreteMemberDataEc2).ClassificationOfTightness == TightnessClass.EXC4)
                                    {
                                        // This test is evaluated from left to right and stops at
                                        // the first false part, so CodeEN1992_3 is read only after
                                        // the type test has passed.
                                        if (visibilityButton.ProjectDataConcrete != null && visibilityButton.ProjectDataConcrete is GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2 && (visibilityButton.ProjectDataConcrete as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2).CodeEN1992_3)
                                        {
                                            return System.Windows.Visibility.Visible;
                                        }

                                        // Reached when the tightness class is EXC3 or EXC4 but the
                                        // project data is missing, of another type, or has
                                        // CodeEN1992_3 false.
                                        return System.Windows.Visibility.Collapsed;
                                    }
                                }
                            }

                            // This is the Collapsed result for every other route through
                            // UnknownNeeded: a wrong member type, member data that is missing or
                            // of another type, or a tightness class other than EXC3 or EXC4.
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // The response, redistribution, interaction, fatigue, long-term losses and
                // cross-section state tables below all show the same four diagrams: P,
                // PCompression, VMy short result and VMz short result.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Shear and torsion hide every button under EC2 as well.
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    return System.Windows.Visibility.Collapsed;
                // This table gives the same result for every graph type as the response table
                // above.
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // CheckFatigue has its own table only under EC2. SIA sends it to the default
                // Visible, and GFRP lists it among the states it shows.
                case ConcServicePresentStateEnum.CheckFatigue:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Under the M-N-kappa state the MNMz short-result diagram is shown but the MNMy
                // short-result diagram is hidden, together with the two V short-result diagrams
                // being shown. The same split appears in the GFRP table.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // Under stress limitation the two V short-result diagrams are the only graph types
                // shown.
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // This stiffness table matches the SIA stiffness table entry for entry.
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Under EC2 creep and shrinkage only the three concrete stress diagrams are shown.
                // This is the reverse of the SIA table, which hides exactly these and shows the
                // MN, crack, steel and V diagrams.
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // LinearStress gets a graph table here, where only the two V short-result diagrams
                // are shown. In the SIA table this state hides every button.
                case ConcServicePresentStateEnum.LinearStress:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Long-term losses show P, PCompression and the two V short-result diagrams, and
                // hide the full V diagrams and every other listed type.
                case ConcServicePresentStateEnum.LongTermLosses:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // Both the current and the initial cross-section states share this table, which
                // gives the same result as the long-term losses table.
                case ConcServicePresentStateEnum.StateOfCrossSection:
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // Every graph type listed here is hidden, including the two V short-result
                // diagrams and UnknownNeeded. A graph type not listed would still break out to the
                // final Visible return.
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // Navigation, document and input states hide every button under EC2, whatever the
                // graph type.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.DesignReinforcement:
                case ConcServicePresentStateEnum.DetailedDocument:
                case ConcServicePresentStateEnum.BriefDocument:

                case ConcServicePresentStateEnum.BriefDocumentAll:
                case ConcServicePresentStateEnum.SummaryDocumentAll:
                case ConcServicePresentStateEnum.DetailedDocumentAll:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.Materials:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:

                    return System.Windows.Visibility.Collapsed;
                // SectionCheck and AllResults also hide every button. They are kept separate from
                // the group above but give the same result.
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.AllResults:
                    return System.Windows.Visibility.Collapsed;
                case ConcServicePresentStateEnum.CssShape:
                    return System.Windows.Visibility.Collapsed;
                // CssTendon and ColumnLoads show every button without looking at the graph type.
                case ConcServicePresentStateEnum.CssTendon:
                    return System.Windows.Visibility.Visible;
                case ConcServicePresentStateEnum.ColumnLoads:
                    return System.Windows.Visibility.Visible;
                // Any state not named in this table, for example MemberData or BeamLoads,
                // continues to the Visible return below.
                default:
                    break;
            }

            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// GFRP rules. Only two states have graph-specific tables. Most check and analysis states
        /// hide every button, a long list of input and check-group states show every button, and
        /// unnamed states are decided by their underlying integer value.
        /// </summary>
        private static System.Windows.Visibility SettingsForGFRPCode(ViewVisibilityButton visibilityButton, TypeOfPresentaionGraphs typeOfPresentaionGraphs, out bool visibilitiError)
        {
            visibilitiError = false;

            switch (visibilityButton.ControlerState)
            {
                // This response and redistribution table gives the same result for every graph
                // type as the EC2 and SIA tables for these states.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;
                // This matches the EC2 M-N-kappa table. The two V short-result diagrams and the
                // MNMz short-result diagram are shown, and every other listed type is hidden.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    switch (typeOfPresentaionGraphs)
                    {
                        case TypeOfPresentaionGraphs.MNMyDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramDesign:
                        case TypeOfPresentaionGraphs.MNMzDiagramCheck:
                        case TypeOfPresentaionGraphs.MNMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.PDiagram:
                        case TypeOfPresentaionGraphs.PCompressionDiagram:
                        case TypeOfPresentaionGraphs.VMyDiagram:
                        case TypeOfPresentaionGraphs.VMzDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_infDiagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_0Diagram:
                        case TypeOfPresentaionGraphs.ConcreteStresAt_supDiagram:
                        case TypeOfPresentaionGraphs.CCrackWidthDiagram:
                        case TypeOfPresentaionGraphs.SteelDiagram:
                            return System.Windows.Visibility.Collapsed;
                        case TypeOfPresentaionGraphs.VMyDiagramShortResult:
                        case TypeOfPresentaionGraphs.VMzDiagramShortResult:
                        case TypeOfPresentaionGraphs.MNMzDiagramShortResult:
                            return System.Windows.Visibility.Visible;
                        case TypeOfPresentaionGraphs.UnknownNeeded:
                            return System.Windows.Visibility.Collapsed;
                    }

                    break;

                // Under GFRP these states hide every button, including crack width, creep and
                // linear stress, which have graph tables in the other codes.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                case ConcServicePresentStateEnum.LinearStress:
                case ConcServicePresentStateEnum.LongTermLosses:
                case ConcServicePresentStateEnum.StateOfCrossSection:
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:

                    return System.Windows.Visibility.Collapsed;
                // CssTendon shows every button under GFRP, as it does under EC2.
                case ConcServicePresentStateEnum.CssTendon:
                    return System.Windows.Visibility.Visible;
                // These data, load, setup and check-group states show every button without looking
                // at the graph type.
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
                case ConcServicePresentStateEnum.CheckFatigue:
                case ConcServicePresentStateEnum.UlsDetailing:
                case ConcServicePresentStateEnum.ConcreteCover:
                case ConcServicePresentStateEnum.Initials:
                    return System.Windows.Visibility.Visible;
                default:
                    // A state not named above is hidden when its underlying integer value lies
                    // from 56 to 59 inclusive. For example, a value of 57 returns Collapsed, while
                    // 60 breaks out and reaches the Visible return below.
                    if ((int)visibilityButton.ControlerState >= 56 && (int)visibilityButton.ControlerState <= 59)
                    {
                        return System.Windows.Visibility.Collapsed;
                    }

                    break;
            }

            // This is reached by states outside that integer range and by graph types left
            // unmatched in the two inner switches.
            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// This answers the same question as Convert but as a bool, for callers outside bindings.
        /// It is true only when the selected table returns Visible. Its arguments come in the
        /// opposite order to the table methods.
        /// </summary>
        public static Boolean IsButtonAvailable(TypeOfPresentaionGraphs typeOfPresentaionGraphs, ViewVisibilityButton visibilityButton)
        {
            // This variable only receives the out value required by each table call and is never
            // read afterwards.
            bool visibilitiError;

            switch (visibilityButton.Code)
            {
                case CountryCode.EC2:
                    return SettingsForEC2Code(visibilityButton, typeOfPresentaionGraphs, out visibilitiError)== System.Windows.Visibility.Visible;
                case CountryCode.SIA:
                    return SettingsForSIACode(visibilityButton, typeOfPresentaionGraphs, out visibilitiError) == System.Windows.Visibility.Visible;
                case CountryCode.GFRP:
                    return SettingsForGFRPCode(visibilityButton, typeOfPresentaionGraphs, out visibilitiError) == System.Windows.Visibility.Visible;
                // A code other than EC2, SIA or GFRP counts as unavailable here, whereas Convert
                // shows the button for such a code.
                default:
                    return false;
            }
        }

    }
}
