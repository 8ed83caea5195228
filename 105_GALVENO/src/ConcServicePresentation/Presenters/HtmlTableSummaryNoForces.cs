/*
 * Builds a one-row, three-column HTML summary of a concrete check that shows the check value, its
 * limit and the check outcome. The columns take their headers and explanation texts from
 * translated resources. They read the CheckValue, LimitCheckValue and Result properties of the
 * result object itself.
 */
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSummaryNoForces : HtmlTable
    {
        private IResultCheckBase actResult;

        public HtmlTableSummaryNoForces(IResultCheckBase actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Both numeric columns share CheckValueConverter, so value and limit are formatted
            // alike.
            var col1 = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
            var col2 = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
            // Here the fourth argument is null and the explanation is passed fifth, unlike the two
            // columns above.
            var col3 = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            var cols = new List<TableColumnDefinition>() { col1, col2, col3 };

            // The list always holds exactly one entry, the passed result, so the table has a
            // single row.
            var list = new List<object>() { actResult };

            if (list.Count == 0)
            {
                return null;
            }

            return new SimpleTable(list, cols);
        }
    }
}
