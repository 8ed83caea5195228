/*
 * Builds a one-row table for a post-tensioned tendon that shows its minimum and maximum stress,
 * the stress limit and the result of that check side by side. Column keys name properties of the
 * TendonLossesViewModel held in the only row, and the stresses are formatted by StressConverter.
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
    /// <summary>
    /// Class responsible for filling tendon results
    /// </summary>
    public class HtmlTableShortTermLossesStressCheckEc2 : HtmlTable
    {
        #region Fields

        private TendonLossesViewModel tendonResult;

        #endregion

        #region Constructors

        public HtmlTableShortTermLossesStressCheckEc2(ResourceDictionary resources, TendonLossesViewModel tendonResult)
            : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        #endregion

        #region Public methods

        public override SimpleTable Table()
        {
            var min = new TableColumnDefinition("MinStress", Resources.DictionaryTendonDesigner_MinStress, new StressConverter(), string.Empty);
            var max = new TableColumnDefinition("MaxStress", Resources.DictionaryTendonDesigner_MaxStress, new StressConverter(), string.Empty);
            // The limit header joins a localized phrase with a subscripted sigma symbol, and the
            // limit value comes from LimitTendonStress, not from the initial-stress limit used by
            // the other stress table.
            var limit = new TableColumnDefinition("LimitTendonStress", Resources.DictionaryTendonDesigner_StressInTendonPA + ProtocolHelpersCs.WriteSubscriptValue("σ", "pm0"), new StressConverter(), string.Empty);
            // Unlike the stress columns, this column passes null before the empty string, and
            // CheckSmileImageConverter renders the check result.
            var result = new TableColumnDefinition("Result", Resources.DictionaryTendonDesigner_ResultStatus, new CheckSmileImageConverter(), null, string.Empty);
            List<TableColumnDefinition> columnDefinition = new List<TableColumnDefinition>();
            columnDefinition.Add(min);
            columnDefinition.Add(max);
            columnDefinition.Add(limit);
            columnDefinition.Add(result);
            // Only the one view model is shown, so the table always has a single row with four
            // cells.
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
