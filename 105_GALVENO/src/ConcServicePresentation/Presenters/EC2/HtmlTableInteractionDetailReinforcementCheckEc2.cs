/*
 * Builds the per-bar detail table of the Eurocode 2 interaction check for reinforcement bars.
 * Table defines eleven columns keyed by property names of ReinforcementResultCheckPointVM and
 * wraps each component of the stored list in one such row. It returns a SimpleTable, or null when
 * the list is empty. The slab flag given at construction changes only the strain and stress
 * subscripts and the resource set that supplies their explanations.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using PrideZa.Translation;
using GALVENO.Concrete.Results;
using GALVENO.Results.Checks;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Presenters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableInteractionDetailReinforcementCheckEc2 : HtmlTable
    {
        /// <summary>
        /// Components to list. Every element must implement IResultReinforcementComponent, because
        /// Table casts each one in its foreach loop.
        /// </summary>
        List<IResultComponentBase> actResult;
        /// <summary>
        /// When true, slab wording is used: subscript "s" instead of "st", and explanation texts
        /// from the ServicePoint properties resources instead of the results dictionary.
        /// </summary>
        bool slab;

        public HtmlTableInteractionDetailReinforcementCheckEc2(List<IResultComponentBase> actResult, bool slab, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
            this.slab = slab;
        }

        public override GALVENO.UI.Common.HtmlProtocol.SimpleTable Table()
        {
            TableColumnDefinition col_Index = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteReinforcementBar, null, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteReinforcementBar);
            // "ReinfBar" is handed to the index column's conversion so that the index is labelled
            // as a reinforcement bar. The summary table passes the same parameter when naming a
            // bar extreme.
            col_Index.ConverterParameter = "ReinfBar";
            TableColumnDefinition col_Yi = new TableColumnDefinition("Yi", ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
            TableColumnDefinition col_Zi = new TableColumnDefinition("Zi", ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
            // Example: with slab true the header reads Δε with subscript s, and with slab false it
            // reads Δε with subscript st. The limit columns keep their dictionary explanations in
            // both cases.
            TableColumnDefinition col_AddStrain = new TableColumnDefinition("AddStrain", ProtocolHelpersCs.WriteSubscriptValue("Δε", slab ? "s" : "st"), new StrainConverter(), slab ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionDeltaEpsExplanation : Resources.DictionaryConcreteResultsString_InteractionDeltaEpsExplanation, true);
            // The additional and total strain and stress columns show a hyphen for NaN values. The
            // two limit columns do not set this.
            col_AddStrain.ConvertValueNaN2Hyphen = true;
            TableColumnDefinition col_Strain = new TableColumnDefinition("Strain", "ε", new StrainConverter(), slab ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionEpsExplanation : Resources.DictionaryConcreteResultsString_InteractionEpsExplanation, true);
            col_Strain.ConvertValueNaN2Hyphen = true;
            TableColumnDefinition col_LimStrain = new TableColumnDefinition("LimStrain", ProtocolHelpersCs.WriteSubscriptValue("ε", "lim"), new StrainConverter(), Resources.DictionaryConcreteResultsString_InteractionEpslimExplanation, true);
            TableColumnDefinition col_AddStress = new TableColumnDefinition("AddStress", ProtocolHelpersCs.WriteSubscriptValue("Δσ", slab ? "s" : "st"), new StressConverter(), slab ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionDeltaSigmaExplanation : Resources.DictionaryConcreteResultsString_InteractionDeltaSigmaExplanation, true);
            col_AddStress.ConvertValueNaN2Hyphen = true;
            TableColumnDefinition col_Stress = new TableColumnDefinition("Stress", "σ", new StressConverter(), slab ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionSigmaExplanation : Resources.DictionaryConcreteResultsString_InteractionSigmaExplanation, true);
            col_Stress.ConvertValueNaN2Hyphen = true;
            TableColumnDefinition col_LimStress = new TableColumnDefinition("LimStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_InteractionSigmalimExplanation, true);
            TableColumnDefinition col_CheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition col_Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            List<TableColumnDefinition> definitions = new List<TableColumnDefinition>();
            definitions.Add(col_Index);
            definitions.Add(col_Yi);
            definitions.Add(col_Zi);
            definitions.Add(col_AddStrain);
            definitions.Add(col_Strain);
            definitions.Add(col_LimStrain);
            definitions.Add(col_AddStress);
            definitions.Add(col_Stress);
            definitions.Add(col_LimStress);
            definitions.Add(col_CheckValue);
            definitions.Add(col_Result);

            List<object> itemSourceList = new List<object>();

            // The cast in the foreach throws InvalidCastException if an element is not a
            // reinforcement component. The list itself must be non-null, since it is iterated
            // without a check.
            foreach (IResultReinforcementComponent res in actResult)
            {
                itemSourceList.Add(new ReinforcementResultCheckPointVM(res));
            }

            // An empty list yields null rather than a table with no rows, so callers must be ready
            // for a null table.
            if (itemSourceList.Count == 0)
            {
                return null;
            }

            return new GALVENO.UI.Common.HtmlProtocol.SimpleTable(itemSourceList, definitions);
        }
    }
}
