/*
 * Builds a one-row table that sets the tendon's anchoring stress next to its limit and the pass or
 * fail status of that check. Each column reads a named property of TendonLossesViewModel and
 * formats it with a stress converter or a check-image converter.
 */
using System.Collections.Generic;
using System.Web;
using System.Windows;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableShortTermLossesStressCheck1Ec2 : HtmlTable
    {
        private TendonLossesViewModel tendonResult;

        #region Constructors

        public HtmlTableShortTermLossesStressCheck1Ec2(ResourceDictionary resources, TendonLossesViewModel tendonResult)
            : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        #endregion

        #region Public methods

        public override SimpleTable Table()
        {
            var anch = new TableColumnDefinition("AnchoringStress", Resources.DictionaryTendonDesigner_InitTendonStress, new StressConverter(), string.Empty);
            // The header joins a localized phrase with a subscripted sigma symbol built by
            // ProtocolHelpersCs.
            var limitAnch = new TableColumnDefinition("LimitInitTendonStress", Resources.DictionaryTendonDesigner_StressInTendonPA + ProtocolHelpersCs.WriteSubscriptValue(" σ", "p,max"), new StressConverter(), string.Empty);
            var initResult = new TableColumnDefinition("InitResult", Resources.DictionaryTendonDesigner_ResultStatus, new CheckSmileImageConverter(), null, string.Empty);
            List<TableColumnDefinition> columnDefinition = new List<TableColumnDefinition>();
            columnDefinition.Add(anch);
            columnDefinition.Add(limitAnch);
            columnDefinition.Add(initResult);
            // The whole table is this single view-model row, so each column key must name a
            // property on TendonLossesViewModel.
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
