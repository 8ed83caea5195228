/*
 * Builds a one-row summary table of the interaction check for a single SIA 2020 load combination.
 * Table picks columns keyed by property names of the nested row class, wraps the stored result in
 * one row, and returns a SimpleTable. Compared with the Eurocode 2 variant it has no strain
 * columns and adds a steps column. Both the steps column and the torsion force column depend on
 * whether the result carries a check angle. The row class substitutes NaN, an empty string or
 * NoCheck for missing parts of the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using PrideZa.Translation;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Sia2020;
using GALVENO.UI;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Presenters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Sia2020
{
    public class HtmlTableInteractionAllSia : HtmlTable
    {
        /// <summary>
        /// Combination result, used by Table to choose the columns and by the row object to supply
        /// the values.
        /// </summary>
        IResULSInteractionOneCombiSIA2020 actResult;

        public HtmlTableInteractionAllSia(IResULSInteractionOneCombiSIA2020 actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
        /// The method reads actResult.CheckAngle and actResult.steps directly, so the stored result
        /// must be non-null. The row getters' null checks protect only the cell values.
        /// </summary>
        public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
        {
            // Each column's first argument is the key that matches a row property name; renaming
            // only one side leaves the column without a value.
            TableColumnDefinition col_Fb = new TableColumnDefinition("Fb", ProtocolHelpersCs.WriteSubscriptValue("F", "b"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFbExplanation, true);
            TableColumnDefinition col_Fs = new TableColumnDefinition("Fs", ProtocolHelpersCs.WriteSubscriptValue("ΔF", "td,s"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaFtdsExplanation, true);
            TableColumnDefinition col_Ft = new TableColumnDefinition("Ft", ProtocolHelpersCs.WriteSubscriptValue("ΔF", "t"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaFtExplanation, true);           
            // The header of the steps column is the number in actResult.steps rendered as text,
            // not a resource string. It is taken when the table is built.
            TableColumnDefinition col_Step = new TableColumnDefinition("Steps", actResult.steps.ToString(), null, Resources.DictionaryConcreteResultsString_InteractionStepsExplanation, true);
            TableColumnDefinition col_ResultComponentWithEpsRTExtremeId = new TableColumnDefinition("ResultComponentWithEpsRTExtremeId", Resources.DictionaryConcreteResultsString_ConcreteBarExtreme, null, Resources.DictionaryConcreteResultsString_InteractionExtremeInBarExplanation, true);
            TableColumnDefinition col_CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition col_LimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            TableColumnDefinition col_Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null,Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            List<TableColumnDefinition> definitions = new List<TableColumnDefinition>();
            definitions.Add(col_Fb);
            definitions.Add(col_Fs);
            // With a check angle, both the torsion force column and the steps column are left out.
            // The table then has six columns instead of eight.
            if (!actResult.CheckAngle.HasValue)
            {
                definitions.Add(col_Ft);
            }            
            if (!actResult.CheckAngle.HasValue)
            {
                definitions.Add(col_Step);
            }
            // The last four columns are always added, in this order: extreme component id,
            // exploitation, limit and verdict.
            definitions.Add(col_ResultComponentWithEpsRTExtremeId);
            definitions.Add(col_CheckValue);
            definitions.Add(col_LimitCheckValue);
            definitions.Add(col_Result);

            List<object> itemSourceList = new List<object>();
            // A single row wraps the whole combination result.
            itemSourceList.Add(new HtmlTableInteractionAllSiaVM(actResult));

            if (itemSourceList.Count == 0)
            {
                return null;
            }

            return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(itemSourceList, definitions);
        }

        /// <summary>
        /// Row adapter that the table reads through the column keys. Each getter checks the
        /// references it needs and returns a neutral value instead of throwing.
        /// </summary>
        class HtmlTableInteractionAllSiaVM
        {
            IResULSInteractionOneCombiSIA2020 actResult;

            public HtmlTableInteractionAllSiaVM(IResULSInteractionOneCombiSIA2020 actResult)
            {
                this.actResult = actResult;
            }

            double Fb
            {
                get
                {
                    if (actResult != null)
                        return actResult.fb;
                    return double.NaN;
                }
            }

            /// <summary>
            /// Shear force from the shear sub-result. It is NaN when the result or its shear part
            /// is missing.
            /// </summary>
            double Fs
            {
                get
                {
                    if (actResult != null && actResult.shear != null)
                        return actResult.shear.fs;
                    return double.NaN;
                }
            }

            /// <summary>
            /// Torsion force from the torsion sub-result, with the same NaN fallback as Fs.
            /// </summary>
            double Ft
            {
                get
                {
                    if (actResult != null && actResult.torsion != null)
                        return actResult.torsion.ft;
                    return double.NaN;
                }
            }            
          
            /// <summary>
            /// Names the extreme component. It starts from ResultComponentWithEpsr and switches to
            /// ResultComponentWithEpst when no id was set yet, or when that extreme's
            /// Bar.CheckValue IsGreater. Example: 0.7 against 1.1 picks the second one, while equal
            /// values keep the first. The result is empty when response or Extremes is missing, or
            /// when both extremes are null.
            /// </summary>
            string ResultComponentWithEpsRTExtremeId
            {
                get
                {
                    if (actResult != null && actResult.response != null && actResult.response.Extremes != null)
                    {
                        string idString = string.Empty;
                        double maxEpsr = 0.0;
                        PointIndexConverter converter = new PointIndexConverter();

                        if (actResult.response.Extremes.ResultComponentWithEpsr != null)
                        {
                            maxEpsr = actResult.response.Extremes.ResultComponentWithEpsr.Bar.CheckValue;
                            // The first extreme is labelled as a reinforcement bar and the second
                            // one as a tendon, as in the Eurocode table.
                            idString = converter.Convert(actResult.response.Extremes.ResultComponentWithEpsr.Id, null, "ReinfBar", null).ToString();
                        }

                        if (actResult.response.Extremes.ResultComponentWithEpst != null)
                        {
                            // An empty idString means the first extreme was absent, so the second
                            // one is taken regardless of its value.
                            if (string.IsNullOrEmpty(idString) || actResult.response.Extremes.ResultComponentWithEpst.Bar.CheckValue.IsGreater(maxEpsr))
                            {
                                maxEpsr = actResult.response.Extremes.ResultComponentWithEpst.Bar.CheckValue;
                                idString = converter.Convert(actResult.response.Extremes.ResultComponentWithEpst.Id, null, "Tendon", null).ToString();
                            }
                        }

                        return idString;
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// The combined value is stored on the result, but it is shown only when response is
            /// present; otherwise the cell gets NaN.
            /// </summary>
            double CheckValue
            {
                get
                {
                    if (actResult != null && actResult.response != null)
                    {
                        return actResult.CheckValueShearTorsionAndBending;
                    }
                    return double.NaN;
                }
            }

            /// <summary>
            /// The limit comes from response and falls back to NaN without it.
            /// </summary>
            double LimitCheckValue
            {
                get
                {
                    if (actResult != null && actResult.response != null)
                    {
                        return actResult.response.LimitCheckValue;
                    }
                    return double.NaN;
                }
            }

            /// <summary>
            /// The verdict comes from response. NoCheck is returned when the result or response is
            /// missing.
            /// </summary>
            CheckResult Result
            {
                get
                {
                    if (actResult != null && actResult.response != null)
                    {
                        return actResult.response.Result;
                    }
                    return CheckResult.NoCheck;
                }
            }
        }
    }
}
