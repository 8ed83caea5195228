/*
 * Builds a one-row report table from a TendonLossesViewModel, with four columns whose first
 * arguments name its MinStress, MaxStress, LimitTendonStress and Result properties. It matches
 * HtmlTableShortTermLossesStressCheckPretenSIA plus a minimum-stress column. All stress columns
 * use StressConverter.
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
    public class HtmlTableShortTermLossesStressCheckSIA : HtmlTable
    {
        TendonLossesViewModel tendonResult;
        public HtmlTableShortTermLossesStressCheckSIA(ResourceDictionary resources, TendonLossesViewModel tendonResult)
        : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition tempX = new TableColumnDefinition("MinStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_MinStress, new StressConverter(), "", true);
            TableColumnDefinition tempX2 = new TableColumnDefinition("MaxStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_MaxStress, new StressConverter(), "", true);
            // The header joins the translated label with the subscripted symbol σ pm0.
            TableColumnDefinition mT = new TableColumnDefinition("LimitTendonStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_StressInTendonPA + ProtocolHelpersCs.WriteSubscriptValue("σ", "pm0"),  new StressConverter(), "", true);
            // Result is rendered through CheckSmileImageConverter rather than a unit converter,
            // and its explanation is left empty.
            TableColumnDefinition check = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryTendonDesigner_ResultStatus, new CheckSmileImageConverter(), null, "");


            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(tempX);    //0
            columns.Add(tempX2);    //1
            columns.Add(mT);
            columns.Add(check);


            // The one row is the stored tendonResult object, and the columns read their values
            // from it by the names given above.
            List<object> table = new List<object>() { tendonResult };
            if (table.Count == 0) return null;
            return new SimpleTable(table, columns);
        }
    }
}
