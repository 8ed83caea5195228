/*
 * Builds a one-row stress check table for a tendon: the anchoring stress, its limit with a σ p,max
 * subscript in the header, and the check status shown through CheckSmileImageConverter. The row is
 * the tendon result view model itself, and the columns bind to its AnchoringStress,
 * LimitInitTendonStress and InitResult properties. Both stress columns are formatted by the stress
 * converter.
 */
using CI.CommonUI.Converters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Table with list of checks.
    /// </summary>
    public class HtmlTableShortTermLossesStressCheck1SIA : HtmlTable
    {
        private TendonLossesViewModel tendonResult = null;

        public HtmlTableShortTermLossesStressCheck1SIA(ResourceDictionary resources, TendonLossesViewModel tendonResult)
            : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition col1 = new TableColumnDefinition("AnchoringStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_InitTendonStress, new CI.Common.UnitConverters.StressConverter(), "", true);
            TableColumnDefinition col2 = new TableColumnDefinition("LimitInitTendonStress", PrideZa.Translation.Resources.DictionaryTendonDesigner_StressInTendonPA + ProtocolHelpersCs.WriteSubscriptValue(" σ", "p,max"), new CI.Common.UnitConverters.StressConverter(), "", true);
            TableColumnDefinition col3 = new TableColumnDefinition("InitResult", PrideZa.Translation.Resources.DictionaryTendonDesigner_ResultStatus, new GALVENO.UI.Services.Converters.CheckSmileImageConverter(), null, "");

            List<TableColumnDefinition> colDef = new List<TableColumnDefinition>();
            colDef.Add(col1);
            colDef.Add(col2);
            colDef.Add(col3);

            // The collection always holds the one stored view model, so the Count check passes
            // even when that view model is null.
            List<object> collection = new List<object>();
            collection.Add(this.tendonResult);

            if (collection.Count == 0)
            {
                return null;
            }
            SimpleTable tab = new SimpleTable(collection, colDef);

            return tab;
        }
    }
}
