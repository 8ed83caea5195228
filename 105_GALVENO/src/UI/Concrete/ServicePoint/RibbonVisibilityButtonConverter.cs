/*
 * Decides whether each ribbon button is shown or collapsed, as a WPF value converter. Convert
 * receives the ribbon state object as the bound value and the button identity as the converter
 * parameter, then picks one of three tables by the state's design code. Each table switches first
 * on the controller state and then on the button, and returns Visible or Collapsed. Some answers
 * also depend on whether the cross-section holds any tendon or on the graph presentation type. The
 * mapping is one way only: nothing converts a visibility back into state.
 */
using System;
using System.Windows;

using System.Windows.Data;
using Fluent;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Presentation;
using GALVENO.UI.Services.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// The attribute declares the source and target types of this one-way converter for WPF
    /// tooling. Buttons bind their Visibility to a RibbonVisibilityButton and pass their own
    /// RibbonVisibilityButtonEnum as the ConverterParameter, so one instance can serve every button
    /// on the ribbon.
    /// </summary>
    [ValueConversion(typeof(RibbonVisibilityButton), typeof(Visibility))]
    public class RibbonVisibilityButtonConverter : IValueConverter
    {
        /// <summary>
        /// Public parameterless constructor, which XAML needs in order to create the converter as a
        /// resource. It holds no state, so one instance can be shared by many bindings.
        /// </summary>
        public RibbonVisibilityButtonConverter()
        {}

        /// <summary>
        /// Returns a Visibility boxed as object. The binding's value supplies the code, the
        /// controller state and the flags; the parameter names the button. A code with no table of
        /// its own, such as any code other than EC2, SIA or GFRP, falls to the default branch and
        /// leaves the button Visible.
        /// </summary>
        public object Convert(object value, Type targetType,
                                object parameter, System.Globalization.CultureInfo culture)
        {
            // Receives the helper's out flag. It is true when no case in the chosen table matched.
            // Convert declares it only because the helpers' signatures require it.
            bool visibilitiError;
            // Unboxing cast. A null parameter throws NullReferenceException, and a parameter of
            // any other type, such as a string typed in XAML, throws InvalidCastException. The
            // binding must therefore pass the enum value itself, for example through x:Static.
            RibbonVisibilityButtonEnum ribbonVisibilityButtonEnum = (RibbonVisibilityButtonEnum)parameter;
            // The as cast gives null when the bound value is not a RibbonVisibilityButton. The
            // switch below then dereferences it and throws NullReferenceException, so the binding
            // source must never be null or of another type.
            RibbonVisibilityButton ribbonVisibilityButton = value as RibbonVisibilityButton;

            // Dispatch by design code. Each helper applies the same two-level lookup, state then
            // button, but the codes differ in which states have tables and what those tables show.
            switch (ribbonVisibilityButton.Code)
            {
                case GALVENO.CountryCode.EC2:
                    return (SettingsForEC2Code(ribbonVisibilityButton, ribbonVisibilityButtonEnum, out visibilitiError));

                case GALVENO.CountryCode.SIA:
                    return (SettingsForSIACode(ribbonVisibilityButton, ribbonVisibilityButtonEnum, out visibilitiError));
                case GALVENO.CountryCode.GFRP:
                    return (SettingsForGFRPCode(ribbonVisibilityButton, ribbonVisibilityButtonEnum, out visibilitiError));
                default:
                    // Unknown codes show every button. Within a known code, the fallback is the
                    // opposite: Collapsed.
                    return Visibility.Visible;
            }

        }

        /// <summary>
        /// Always throws, so the converter works only in OneWay or OneTime bindings. A TwoWay
        /// binding on Visibility would throw when the target pushes a value back.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Table for the SIA code. Only four state groups have per-button rules: the response and
        /// redistribution group, interaction, crack width and stiffness. Every other listed state
        /// collapses all buttons. A state that is not listed, or a button that is missing from an
        /// inner switch, reaches the end of the method, which sets the error flag and returns
        /// Collapsed.
        /// </summary>
        private Visibility SettingsForSIACode(RibbonVisibilityButton ribbonVisibilityButton, RibbonVisibilityButtonEnum ribbonVisibilityButtonEnum, out bool visibilitiError)
        {
            // Cleared first because an out parameter must be assigned on every path. It stays
            // false on each early return and is set true only at the fall-through at the end.
            visibilitiError = false;

            // The state selects which table applies. The inner switches return directly, so break
            // is reached only when the button matches none of their cases.
            switch (ribbonVisibilityButton.ControlerState)
            {
                // Response and redistribution share one table. The extreme-point marks, extreme
                // concrete and reinforcement, and the concrete and reinforcement depictions are
                // always shown. The tendon buttons follow the tendon flag, and the dimension line
                // follows the graph type.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        // The dimension line is hidden only for the MM presentation. For example,
                        // PresentaionGraphs == MM gives Collapsed, and any other presentation
                        // value gives Visible.
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return ribbonVisibilityButton.PresentaionGraphs != TypeOfPresentaionGraphs.MM ? Visibility.Visible : Visibility.Collapsed;
                        // The tendon extreme button appears only when the section has a tendon.
                        // IsThereAnyTendonInCrossSection == false gives Collapsed, and true gives
                        // Visible.
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                                return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    // Reached only for a button not listed above. Control leaves the switch, and
                    // the method ends with the error flag set and Collapsed.
                    break;
                // These diagram and check views hide every ribbon button whatever the parameter,
                // so no inner switch is needed. In this table SectionCheckDiagram belongs to this
                // group.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    return Visibility.Collapsed;

					
                // Interaction uses the same per-button results as the response group. Keep the two
                // in step when changing either one.
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return ribbonVisibilityButton.PresentaionGraphs != TypeOfPresentaionGraphs.MM? Visibility.Visible : Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;

                // Crack width shows the dimension line and all three depictions, tendons included,
                // without checking the tendon flag. All the extreme-point and extreme-value
                // buttons are hidden.
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                                return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return Visibility.Visible;
                    }
                    break;
                // Stiffness hides every button except the dimension line. The dimension line is
                // always shown here, because the MM check applies only in the response and
                // interaction tables.
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return Visibility.Collapsed;
                    }
                    break;
                // Under SIA the moment-curvature diagram hides all buttons. This differs from EC2
                // and GFRP, which show the dimension line in this state.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    return Visibility.Collapsed;
                // For SIA these views, LinearStress included, collapse every button without
                // reaching the error path.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.LinearStress:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    return Visibility.Collapsed;
                // Any other state, for example CheckFatigue or SlsCheckStressLimitation, which
                // have tables under EC2, ends at the flagged fallback below.
                default:
                    break;
            }
            // Common exit for every unmatched state or button. It marks the miss through the out
            // flag and hides the button.
            visibilitiError = true;
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Table for the EC2 code, which has the most states with per-button rules. Compared with
        /// SIA, it adds tables for fatigue, stress limitation, linear stress and the long-term or
        /// cross-section state group. It also shows the dimension line in the moment-curvature
        /// state. Unmatched states and buttons end flagged and Collapsed, as in the SIA table.
        /// </summary>
        private Visibility SettingsForEC2Code(RibbonVisibilityButton ribbonVisibilityButton, RibbonVisibilityButtonEnum ribbonVisibilityButtonEnum, out bool visibilitiError)
        {
            // Same contract as the SIA helper. The flag is false on every return from a matched
            // case.
            visibilitiError = false;

            // Outer switch on the view state. Each inner switch covers the nine ribbon buttons
            // used by this converter.
            switch (ribbonVisibilityButton.ControlerState)
            {
                // Response and redistribution follow the same rules as under SIA. The dimension
                // line depends on MM, and the tendon buttons depend on the tendon flag.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return ribbonVisibilityButton.PresentaionGraphs != TypeOfPresentaionGraphs.MM ? Visibility.Visible : Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Unlike the SIA table, SectionCheckDiagram is not in this group. It is collapsed
                // further down together with the document and section states, which gives the same
                // result.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    return Visibility.Collapsed;
				// Interaction again mirrors the response table.
				case ConcServicePresentStateEnum.UlsCheckInteraction:
                    switch (ribbonVisibilityButtonEnum)
                    {							
						case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return ribbonVisibilityButton.PresentaionGraphs != TypeOfPresentaionGraphs.MM? Visibility.Visible : Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Fatigue has the same per-button results as the response table. For example, a
                // section without tendons in fatigue view collapses both tendon buttons and shows
                // the other seven, with the dimension line still subject to the MM check.
                case ConcServicePresentStateEnum.CheckFatigue:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return ribbonVisibilityButton.PresentaionGraphs != TypeOfPresentaionGraphs.MM ? Visibility.Visible : Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Crack width matches the SIA table. The dimension line and every depiction are
                // shown, tendons included, and the extreme buttons are hidden.
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return Visibility.Visible;
                    }
                    break;
                // Moment-curvature keeps only the dimension line visible.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return Visibility.Collapsed;
                    }
                    break;
                // Stiffness also keeps only the dimension line visible, the same as under SIA.
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return Visibility.Collapsed;
                    }
                    break;
                // Stress limitation shows everything. Only the two tendon buttons depend on the
                // tendon flag, and the dimension line ignores the graph type.
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Linear stress has its own table here, which matches stress limitation. Under SIA
                // the same state collapses every button.
                case ConcServicePresentStateEnum.LinearStress:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Long-term losses and the two cross-section state views share one table with the
                // same results as stress limitation.
                case ConcServicePresentStateEnum.LongTermLosses:
                case ConcServicePresentStateEnum.StateOfCrossSection:
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Section lists, documents, creep and design views show no ribbon buttons under
                // EC2.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                case ConcServicePresentStateEnum.DetailedDocument:
                case ConcServicePresentStateEnum.DetailedDocumentAll:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    return Visibility.Collapsed;
                // A state not listed anywhere above drops to the flagged Collapsed exit.
                default:
                    break;
            }
            // Shared fallback for unmatched states and for buttons missing from an inner table.
            visibilitiError = true;
            return Visibility.Collapsed;
        }
        
        
        
        
        /// <summary>
        /// Serttings for GFRP
        /// </summary>
        private Visibility SettingsForGFRPCode(RibbonVisibilityButton ribbonVisibilityButton, RibbonVisibilityButtonEnum ribbonVisibilityButtonEnum, out bool visibilitiError)
        {
            // Same out contract as the other helpers. GFRP has only two states with per-button
            // rules: the response group and moment-curvature. Every other state it lists is
            // collapsed.
            visibilitiError = false;

            // This switch has no default. Any state not listed, such as CheckFatigue or
            // InitialStateOfCrossSection, leaves the switch and reaches the flagged exit.
            switch (ribbonVisibilityButton.ControlerState)
            {
                // The response group follows the same rules as under SIA and EC2.
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.Redistribution:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return ribbonVisibilityButton.PresentaionGraphs != TypeOfPresentaionGraphs.MM ? Visibility.Visible : Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return !ribbonVisibilityButton.IsThereAnyTendonInCrossSection ? Visibility.Collapsed : Visibility.Visible;
                    }
                    break;
                // Moment-curvature shows only the dimension line, as under EC2.
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    switch (ribbonVisibilityButtonEnum)
                    {
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDrawDimensionLineButton:
                            return Visibility.Visible;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkPlus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSExtremePointMarkMinus:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSShowExtremeTendon:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictConcrete:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictReinforcement:
                            return Visibility.Collapsed;
                        case RibbonVisibilityButtonEnum.RibbonButtonCSSDepictTendons:
                            return Visibility.Collapsed;
                    }
                    break;
                // Every other listed state, including all SLS and ULS checks except response,
                // hides every button for this code.
                case ConcServicePresentStateEnum.Sections:
                case ConcServicePresentStateEnum.UlsCheckDiagram:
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
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                case ConcServicePresentStateEnum.DesignMembers:
                case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    return Visibility.Collapsed;
            }
            // Reached by unlisted states and by buttons absent from the two inner tables. The
            // result is Collapsed with the error flag set.
            visibilitiError = true;
            return Visibility.Collapsed;
        }


    }
}
