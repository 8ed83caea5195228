/*
 * Builds a one-row report table from a TendonLossesViewModel, with three columns whose first
 * arguments name its MaxStress, LimitTendonStress and Result properties. The two stress columns
 * carry translated headers and unit conversion, and the result column shows the outcome of the
 * check.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Prestress.Properties;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableShortTermLossesStressCheckPretenSIA : HtmlTable
    {
        TendonLossesViewModel tendonResult;
        public HtmlTableShortTermLossesStressCheckPretenSIA(ResourceDictionary resources, TendonLossesViewModel tendonResult)
        : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        /// <summary>
        /// Stress columns use StressConverter and empty explanations; the Result column is rendered
        /// through CheckSmileImageConverter rather than a unit converter.
        /// </summary>
        public override SimpleTable Table()
        {
            TableColumnDefinition tempX = new TableColumnDefinition("MaxStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_MaxStressTransfer, new StressConverter(), "", true);
            // The header joins the translated label with the subscripted symbol σ pm0.
            TableColumnDefinition mT = new TableColumnDefinition("LimitTendonStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_StressInTendonPA + ProtocolHelpersCs.WriteSubscriptValue(" σ", "pm0"),  new StressConverter(), "", true);
            TableColumnDefinition check = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryTendonDesigner_ResultStatus, new CheckSmileImageConverter(), null, "");


            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(tempX);    //0
            columns.Add(mT);    //1
            columns.Add(check);


            // The single row is the stored tendonResult object, wrapped in a list because
            // SimpleTable takes a collection of rows.
            List<object> table = new List<object>() { tendonResult };
            if (table.Count == 0) return null;
            return new SimpleTable(table, columns);
        }
    }
}
