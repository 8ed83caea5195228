/*
 * Builds the pretensioned stress check as a one-row table with three columns: the stress at
 * transfer, its limit and the check result. It uses the same view-model properties as the
 * post-tensioned check but has no minimum stress column.
 */
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableShortTermLossesStressCheckPretenEc2 : HtmlTable
    {
        #region Fields

        private TendonLossesViewModel tendonResult;

        #endregion

        #region Constructors

        public HtmlTableShortTermLossesStressCheckPretenEc2(ResourceDictionary resources, TendonLossesViewModel tendonResult)
            : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        #endregion

        #region Public methods

        public override SimpleTable Table()
        {
            // The MaxStress property is shown under the transfer label, matching how the
            // pretensioned summary names this value.
            var max = new TableColumnDefinition("MaxStress", Resources.DictionaryTendonDesigner_MaxStressTransfer, new StressConverter(), string.Empty);
            var limit = new TableColumnDefinition("LimitTendonStress", Resources.DictionaryTendonDesigner_StressInTendonPA + ProtocolHelpersCs.WriteSubscriptValue(" σ", "pm0"), new StressConverter(), string.Empty);
            var result = new TableColumnDefinition("Result", Resources.DictionaryTendonDesigner_ResultStatus, new CheckSmileImageConverter(), null, string.Empty);
            List<TableColumnDefinition> columnDefinition = new List<TableColumnDefinition>();
            columnDefinition.Add(max);
            columnDefinition.Add(limit);
            columnDefinition.Add(result);
            // The single row is the view model passed in at construction.
            List<object> data = new List<object>() { tendonResult };
            if (data.Count == 0)
            {
                return null;
            }

            return new SimpleTable(data, columnDefinition);
        }
        #endregion
    }
}
