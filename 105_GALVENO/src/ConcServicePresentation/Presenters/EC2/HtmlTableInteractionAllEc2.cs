/*
 * Builds a one-row report table of the interaction check (bending, shear and torsion) for a single
 * Eurocode 2 load combination. Table assembles the column definitions, each keyed by a string that
 * matches a property name on the row object. It then wraps one HtmlTableInteractionAllEc2VM around
 * the stored result and hands rows and columns to SimpleTable. The nested row class reads values
 * out of the result and substitutes NaN, an empty string or CheckResult.NoCheck for missing
 * sub-objects, so a partial result still renders. Which columns appear depends on whether the
 * result carries a check angle.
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
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Presenters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableInteractionAllEc2 : HtmlTable
    {
        /// <summary>
        /// Result of one combination, used by Table to choose the columns and passed to the row
        /// object to supply the values.
        /// </summary>
        IResULSInteractionOneCombiEC2 actResult;

        public HtmlTableInteractionAllEc2(IResULSInteractionOneCombiEC2 actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
        /// Builds a new table on every call and caches nothing. It reads actResult.CheckAngle
        /// directly, so the stored result must be non-null here even though the row getters
        /// tolerate null.
        /// </summary>
        public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
        {
            // Each column's first argument is the key that matches a row property below; for
            // example "Fb" reads HtmlTableInteractionAllEc2VM.Fb. Renaming only one side leaves
            // the column without a value. Headers are built with subscripts, such as F with
            // subscript b.
            TableColumnDefinition col_Fb = new TableColumnDefinition("Fb", ProtocolHelpersCs.WriteSubscriptValue("F", "b"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFbExplanation, true);
            TableColumnDefinition col_Fs = new TableColumnDefinition("Fs", ProtocolHelpersCs.WriteSubscriptValue("ΔF", "td,s"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaFtdsExplanation, true);
            TableColumnDefinition col_Ft = new TableColumnDefinition("Ft", ProtocolHelpersCs.WriteSubscriptValue("ΔF", "td,t"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaFtdtExplanation, true);
            TableColumnDefinition col_Epss = new TableColumnDefinition("Epss", ProtocolHelpersCs.WriteSubscriptValue("Δε", "s"), new StrainConverterNaN(), Resources.DictionaryConcreteResultsString_InteractionDeltaEpssExplanation, false);
            TableColumnDefinition col_Epst = new TableColumnDefinition("Epst", ProtocolHelpersCs.WriteSubscriptValue("Δε", "t"), new StrainConverterNaN(), Resources.DictionaryConcreteResultsString_InteractionDeltaEpstExplanation, false);
            TableColumnDefinition col_ResultComponentWithEpsRTExtremeId = new TableColumnDefinition("ResultComponentWithEpsRTExtremeId", Resources.DictionaryConcreteResultsString_ConcreteBarExtreme, null, Resources.DictionaryConcreteResultsString_InteractionExtremeInBarExplanation, true);
            TableColumnDefinition col_CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition col_LimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            TableColumnDefinition col_Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null,Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            List<TableColumnDefinition> definitions = new List<TableColumnDefinition>();
            definitions.Add(col_Fb);
            definitions.Add(col_Fs);
            // When a check angle is present, the torsion force column and the torsion strain
            // column are both left out. The table then has seven columns instead of nine.
            if (!actResult.CheckAngle.HasValue)
            {
                definitions.Add(col_Ft);
            }            
            definitions.Add(col_Epss);           
            if (!actResult.CheckAngle.HasValue)
            {
                definitions.Add(col_Epst);
            }
            // The remaining four columns are always added, in this display order: extreme
            // component id, exploitation, limit and verdict.
            definitions.Add(col_ResultComponentWithEpsRTExtremeId);
            definitions.Add(col_CheckValue);
            definitions.Add(col_LimitCheckValue);
            definitions.Add(col_Result);

            List<object> itemSourceList = new List<object>();
            // Exactly one row is produced, and it covers the whole combination result.
            itemSourceList.Add(new HtmlTableInteractionAllEc2VM(actResult));

            if (itemSourceList.Count == 0)
            {
                return null;
            }

            return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(itemSourceList, definitions);
        }

        /// <summary>
        /// Row adapter that the table reads through the column keys. Each getter checks the chain
        /// of references it needs and falls back to a neutral value instead of throwing.
        /// </summary>
        class HtmlTableInteractionAllEc2VM
        {
            IResULSInteractionOneCombiEC2 actResult;

            public HtmlTableInteractionAllEc2VM(IResULSInteractionOneCombiEC2 actResult)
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
            /// Shear force comes from the shear sub-result. It is NaN when either the result or its
            /// shear part is missing.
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
            /// Torsion force comes from the torsion sub-result, with the same NaN fallback as Fs.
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

            double Fst
            {
                get
                {
                    if (actResult != null)
                        return actResult.fst;
                    return double.NaN;
                }
            }

            double Epss
            {
                get
                {
                    if (actResult != null)
                        return actResult.epss;
                    return double.NaN;
                }
            }

            double Epst
            {
                get
                {
                    if (actResult != null)
                        return actResult.epst;
                    return double.NaN;
                }
            }

            /// <summary>
            /// Chooses which extreme component to name. The reinforcement-bar extreme is taken
            /// first. The tendon extreme replaces it when no bar id was set, or when its
            /// Bar.CheckValue IsGreater than the bar's. Example: bar 0.8 and tendon 0.9 gives the
            /// tendon id, while bar 0.9 and tendon 0.8 keeps the bar id, and so does a tie. The
            /// result is an empty string when response or Extremes is missing, or when neither
            /// extreme exists.
            /// </summary>
            string ResultComponentWithEpsRTExtremeId
            {
                get
                {
                    if (actResult != null && actResult.response != null && actResult.response.Extremes != null)
                    {
                        string idString = string.Empty;
                        double maxEpsr = 0.0;
                        // The converter parameter selects the label kind, "ReinfBar" for bars and
                        // "Tendon" for tendons. These are the same parameters the detail tables
                        // set on their index columns.
                        PointIndexConverter converter = new PointIndexConverter();
                        if (actResult.response.Extremes.ResultComponentWithEpsr != null)
                        {
                            maxEpsr = actResult.response.Extremes.ResultComponentWithEpsr.Bar.CheckValue;
                            idString = converter.Convert(actResult.response.Extremes.ResultComponentWithEpsr.Id, null, "ReinfBar", null).ToString();
                        }

                        if (actResult.response.Extremes.ResultComponentWithEpstt != null)
                        {
                            if (string.IsNullOrEmpty(idString) || actResult.response.Extremes.ResultComponentWithEpstt.Bar.CheckValue.IsGreater(maxEpsr))
                            {
                                maxEpsr = actResult.response.Extremes.ResultComponentWithEpstt.Bar.CheckValue;
                                idString = converter.Convert(actResult.response.Extremes.ResultComponentWithEpstt.Id, null, "Tendon", null).ToString();
                            }
                        }

                        return idString;
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// The combined value is read from the result itself, but only when response is
            /// present. Without response the cell gets NaN, like the other response-based columns.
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
            /// The limit comes from response, so it shares the same presence check as CheckValue.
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
            /// NoCheck is the fallback verdict when the result or its response is missing.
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
