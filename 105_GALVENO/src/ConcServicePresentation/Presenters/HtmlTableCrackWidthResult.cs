/*
 * Builds the HTML result table for one group of crack-width checks from a crack-width result that
 * holds many combinations. Table first picks the force and moment tooltips by combination type,
 * then the headers, converters and tooltips of the result and limit columns by check group. It
 * then filters the combination results down to that group and wraps each one in a row object.
 * While the rows are built, Convert turns each row's check type and cracked state into flags that
 * are OR-ed together, and CrackWidthTypeString turns that union into the comma-joined tooltip of
 * the cracked-cross-section column. Table returns null when no row matches, so callers must handle
 * a missing table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Concrete.ServicePoint.Results;
using T1 = PrideZa.Translation.Resources;
using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Holds the whole crack-width result and the check group to show; one instance renders the
    /// table for one group.
    /// </summary>
    public class HtmlTableCrackWidthResult: HtmlTable
    {
        ResSLSCrackWidthEC2 resSLSCrackWidthEC2;

        /// <summary>
        /// Chooses the result and limit columns and decides which combination results become rows.
        /// </summary>
        TypeSLSCrackWidthCheckGroupe typeSLSCrackWidthCheck;

        public HtmlTableCrackWidthResult(ResourceDictionary resources, ResSLSCrackWidthEC2 resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe typeSLSCrackWidthCheck) : base(resources)
        {
            this.resSLSCrackWidthEC2 = resSLSCrackWidthEC2;
            this.typeSLSCrackWidthCheck = typeSLSCrackWidthCheck;
        }

        public override SimpleTable Table()
        {
            var nTitle = string.Empty;
            var myTitle = string.Empty;
            var mzTitle = string.Empty;
            // The force and moment tooltips name the combination the forces come from; the frequent
            // combinations get the frequent wording, and the quasi-permanent crack width combination
            // and every other type the quasi-permanent one.
            switch (resSLSCrackWidthEC2.CombiType)
            {
                case GALVENO.Analysis.CombinationType.FREQUENT_SLS_COMBINATION:
                case GALVENO.Analysis.CombinationType.CRACK_WIDTH_FREQUENT_SLS_COMBINATION:
                    nTitle = T1.DictionaryConcreteResultsString_FrequentSLSNForce; myTitle = T1.DictionaryConcreteResultsString_FrequentSLSMyMoment; mzTitle = T1.DictionaryConcreteResultsString_FrequentSLSMzMoment;
                    break;
                case GALVENO.Analysis.CombinationType.CRACK_WIDTH_QUASI_PERMANENT_SLS_COMBINATION:
                default:
                    nTitle = T1.DictionaryConcreteResultsString_QuasiSLSNForce; myTitle = T1.DictionaryConcreteResultsString_QuasiSLSMyMoment; mzTitle = T1.DictionaryConcreteResultsString_QuasiSLSMzMoment;
                    break;
            }

            var tCombiType = new TableColumnDefinition("CombiType", T1.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, T1.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);
            var tN = new TableColumnDefinition("N", "N", new ForceConverter(), nTitle, true);
            var tMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), myTitle, true);
            var tMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), mzTitle, true);
            TableColumnDefinition tResult;
            TableColumnDefinition tResultLim;
            switch (typeSLSCrackWidthCheck)
            {
                case TypeSLSCrackWidthCheckGroupe.WkCalc:
                    
                    tResult = new TableColumnDefinition("ResultValue", ProtocolHelpersCs.WriteSubscriptValue("w","k"), null, new CrackWidthConverter(), T1.DictionaryConcreteResultsString_CrackWidthWExplanation);
                    // The limit's tooltip follows the code type of the extreme combination:
                    // EN1992_1_1_2004_NA_2014 picks the 7_1N explanation and every other code type
                    // picks the 7_101N one. ExtremeCombi must implement
                    // IResSLSCrackWidthOneCombiEC2 here, or the as cast gives null and reading
                    // CodeType throws.
                    var tipForLimitCrackWidth = (resSLSCrackWidthEC2.ExtremeCombi as IResSLSCrackWidthOneCombiEC2).CodeType == GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType.EN1992_1_1_2004_NA_2014 ? T1.DictionaryConcreteResultsString_CrackWidthWLim_7_1N_Explanation : T1.DictionaryConcreteResultsString_CrackWidthWLim_7_101N_Explanation;
                    tResultLim = new TableColumnDefinition("LimResultValue", ProtocolHelpersCs.WriteSubscriptValue("w","lim"), null, new CrackWidthConverter(), tipForLimitCrackWidth);
                    break;

                case TypeSLSCrackWidthCheckGroupe.Dl:
                    tResult = new TableColumnDefinition("ResultValue", ProtocolHelpersCs.WriteSubscriptValue("d","e"), null, new PLConverter(), T1.DictionaryConcreteResultsString_CrackWidthDecompressionDistance);
                    tResultLim = new TableColumnDefinition("LimResultValue", ProtocolHelpersCs.WriteSubscriptValue("d","e,lim"), null, new PLConverter(), T1.DictionaryConcreteResultsString_CrackWidthLimitDecompressionDistance1992_2);
                    break;

                case TypeSLSCrackWidthCheckGroupe.DeltaSigmaP:
                    // These two tooltips come from the project's own Resources and not from the
                    // translation resources T1 that the other cases use.
                    tResult = new TableColumnDefinition("ResultValue", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "p"), null, new StressConverter(), Resources.CrackWidthStressIncrementDecompressionState);
                    tResultLim = new TableColumnDefinition("LimResultValue", ProtocolHelpersCs.WriteSubscriptValue("Δσ", "p,lim"), null, new StressConverter(), Resources.CrackWidthLimitStressIncrementDecompressionState);
                    break;

                case TypeSLSCrackWidthCheckGroupe.SigmaCFiber:
                    tResult = new TableColumnDefinition("ResultValue", ProtocolHelpersCs.WriteSubscriptValue("σ","c"), null, new StressConverter(), T1.DictionaryConcreteResultsString_ExplanationTableTensileStrength);
                    tResultLim = new TableColumnDefinition("LimResultValue", ProtocolHelpersCs.WriteSubscriptValue("σ","c,lim"), null, new StressConverter(), T1.DictionaryConcreteResultsString_ExplanationTableTensileStrengthLim);
                    break;

                case TypeSLSCrackWidthCheckGroupe.EpsilonC:
                    // The strain columns use the other constructor form, with the converter third
                    // and the tooltip fourth, the same form as the force columns.
                    tResult = new TableColumnDefinition("ResultValue", ProtocolHelpersCs.WriteSubscriptValue("ε", "c"), new StrainConverter(), T1.DictionaryConcreteResultsString_ExplanationTableTensileStrain, true);
                    tResultLim = new TableColumnDefinition("LimResultValue", ProtocolHelpersCs.WriteSubscriptValue("ε","c,lim"), new StrainConverter(), T1.DictionaryConcreteResultsString_ExplanationTableTensileStrainLim, true);
                    break;

                default:
                    // Any other group gets generic crack-value headers built from translated text,
                    // and no converter.
                    tResult = new TableColumnDefinition("ResultValue", ProtocolHelpersCs.WriteSubscriptValue(T1.DictionaryConcreteResultsString_CrackValue, T1.DictionaryConcreteResultsString_CrackValueCalc), null, T1.DictionaryConcreteResultsString_CrackWidthValueCalcExplanation, true);
                    tResultLim = new TableColumnDefinition("LimResultValue", ProtocolHelpersCs.WriteSubscriptValue(T1.DictionaryConcreteResultsString_CrackValue, T1.DictionaryConcreteResultsString_CrackValueLim), null, T1.DictionaryConcreteResultsString_CrackWidthValueLimExplanation, true);
                    break;
            }

            var tCheckValue = new TableColumnDefinition("CheckValue", T1.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), T1.DictionaryConcreteResultsString_ExplanationConcreteCheck, true);
            var tCheckValueLim = new TableColumnDefinition("LimitCheckValue", T1.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), T1.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            var tResultFull = new TableColumnDefinition("Result", T1.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, T1.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Each force column passes its component name as its converter parameter; the two
            // moment columns use the same converter type and differ only in this parameter and in
            // their tooltip.
            tN.ConverterParameter = "N";
            tMy.ConverterParameter = "My";
            tMz.ConverterParameter = "Mz";

            var data = new List<object>();
            // Keeps only the combinations whose check type falls into the requested group. Every
            // entry is cast to ResSLSCrackWidthOneCombiEC2, so all combination results are
            // expected to be of that type. The query is lazy and runs inside the loop below.
            IEnumerable<IResOneCombiBase> colRes = resSLSCrackWidthEC2.CombiResults.Where(x => ((x as ResSLSCrackWidthOneCombiEC2).TypeCheck).Groupe() == typeSLSCrackWidthCheck);
            // For the fiber stress and strain groups, the filter is replaced by one that also
            // drops combinations whose CheckPoint is null.
            if (typeSLSCrackWidthCheck.IsFiberStressStrainGroupe() == true)
            {
                colRes = resSLSCrackWidthEC2.CombiResults.Where(x => (x as ResSLSCrackWidthOneCombiEC2).CheckPoint != null
                                    && ((x as ResSLSCrackWidthOneCombiEC2).TypeCheck).Groupe() == typeSLSCrackWidthCheck);
            }
            if (colRes == null) { return null; }

            // Starts empty and collects the union of every row's flags, so the tooltip names each
            // kind of check in the table once. For example, a K-calc row on a cracked section adds
            // CrackWidth|CA and a decompression-distance row adds Dl, which gives
            // CrackWidth|CA|Dl.
            var typeOfTypeSLSCrackWidthCheck = CrackWidthType.None;
            foreach (var item in colRes)
            {
                var r = item as ResSLSCrackWidthOneCombiEC2;
                data.Add(new CrackWidthResultVM(r));
                typeOfTypeSLSCrackWidthCheck |= Convert(r.TypeCheck, r.CrackedCrossSection);
            }

            // This column is built after the loop because its tooltip needs the flags of all the
            // rows.
            var tCrackedCrossSection = new TableColumnDefinition("CrackedCrossSection", T1.DictionaryConcreteResultsString_CrackWidthTypeOfCheck, null, CrackWidthTypeString(typeOfTypeSLSCrackWidthCheck), true);

            var columns = new List<TableColumnDefinition>();
            columns.Add(tCombiType);
            columns.Add(tN);
            columns.Add(tMy);
            columns.Add(tMz);
            columns.Add(tResult);
            columns.Add(tResultLim);
            columns.Add(tCheckValue);
            columns.Add(tCheckValueLim);
            columns.Add(tCrackedCrossSection);
            columns.Add(tResultFull);

            // No matching combination means no table: null is returned even though the columns are
            // already built.
            if (data.Count == 0) { return null; }
            return new SimpleTable(data, columns);

        }
        /// <summary>
        /// Turns the flag union into text. Each set flag adds a comma and its label, in the fixed
        /// order of the checks below and not in the order the rows appeared. With CrackWidth|CA|Dl
        /// the result is the CW, DL and CA labels joined by commas; with None it is the empty
        /// string.
        /// </summary>
        public string CrackWidthTypeString(CrackWidthType typeSLSCrackWidthCheck)
        {
            string crackWidthType = string.Empty;
            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.CrackWidth))
            {
                crackWidthType += "," + Resources.CrackWidth_CW;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.Dl))
            {
                crackWidthType += "," + Resources.CrackWidth_DL;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.CNA))
            {
                crackWidthType += "," + Resources.CrackWidth_CNA;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.CA))
            {
                crackWidthType += "," + Resources.CrackWidth_CA;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.DS))
            {
                crackWidthType += "," + Resources.CrackWidth_DS;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.TP))
            {
                crackWidthType += "," + Resources.CrackWidth_TP;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.TPPP))
            {
                crackWidthType += "," + Resources.CrackWidth_TPPP;
            }

            if (typeSLSCrackWidthCheck.HasFlag(CrackWidthType.TPMP))
            {
                crackWidthType += "," + Resources.CrackWidth_TPMP;
            }

            // Each label is added with a leading comma, so the first label leaves a comma at the
            // front, which is trimmed here.
            crackWidthType = crackWidthType.TrimStart(new char[] { ',' });
            crackWidthType = crackWidthType.TrimEnd(new char[] { ',' });

            return crackWidthType;
        }

        /// <summary>
        /// Maps one check type to its flags; only the K-calc type depends on the cracked state,
        /// giving CA when cracked and CNA when not. Check types that are not listed map to None and
        /// add nothing to the union.
        /// </summary>
        public CrackWidthType Convert(TypeSLSCrackWidthCheck typeSLSCrackWidthCheck, bool crackedCrossSection)
        {
            switch (typeSLSCrackWidthCheck)
            {
                case TypeSLSCrackWidthCheck.CRACK_WIDTH_K_CALC:
                    if (crackedCrossSection) { return CrackWidthType.CrackWidth | CrackWidthType.CA; }
                    return CrackWidthType.CrackWidth | CrackWidthType.CNA;

                case TypeSLSCrackWidthCheck.CRACK_WIDTH_DECOMPRESSION_DISTANCE:
                    return CrackWidthType.Dl;

                case TypeSLSCrackWidthCheck.CRACK_WIDTH_STRESS_INC_AT_REBAR_DECOMPRESSION:
                    return CrackWidthType.DS;

                // Tensile strength and tensile strain checks share one flag, so the tooltip cannot
                // tell them apart; the same holds for the grouped cases below.
                case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE:
                case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRAIN_CONCRETE:
                    return CrackWidthType.TPMP;

                case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE_AT_DECOMPRESSION:
                case TypeSLSCrackWidthCheck.CRACK_WIDTH_EPS_DECOMPRESSION_NA_3_2_4_3_2:
                    return CrackWidthType.TPPP;

                case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE_AT_NEUTRAL_FIBER:
                case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRAIN_AT_NEUTRAL_FIBER:
                case TypeSLSCrackWidthCheck.CRACK_WIDTH_NO_TENSION:
                    return CrackWidthType.TP;

                default: return CrackWidthType.None;
            }
        }
    }
}
