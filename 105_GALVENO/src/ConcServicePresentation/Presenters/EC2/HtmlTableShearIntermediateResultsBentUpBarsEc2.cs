/*
 * Builds a one-row table of bent-up bar shear values taken from a single combination result, for
 * output through HtmlTable. The constructor stores the result and passes the resources to the base
 * class. Table defines five fixed columns, each with a key, a subscripted header, a converter and
 * a translated explanation. It wraps them with the result in a SimpleTable.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using Strings = PrideZa.Translation.Resources;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
    public class HtmlTableShearIntermediateResultsBentUpBarsEc2 : HtmlTable
    {
        /// <summary>
        /// This is the combination result shown as the table's single row. It is assigned once in
        /// the constructor.
        /// </summary>
        private IResULSShearOneCombiEC2 actResult;

        public HtmlTableShearIntermediateResultsBentUpBarsEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            var colnb = new TableColumnDefinition("nb", ProtocolHelpersCs.WriteSubscriptValue("n", "b"), new CoeffConverter(), Strings.DictionaryConcreteResultsString_ShearnbExplanation, true);
            // The key asw_b and the swb subscript keep this column apart from the asw column of
            // the base shear table, although both use PLL_LConverter.
            var colasw = new TableColumnDefinition("asw_b", ProtocolHelpersCs.WriteSubscriptValue("a", "swb"), new PLL_LConverter(), Strings.DictionaryConcreteResultsString_ShearAswbExplanation, true);
            var colalpha = new TableColumnDefinition("alphab", ProtocolHelpersCs.WriteSubscriptValue("α", "b"), new AngleConverter(), Strings.DictionaryConcreteResultsEc2_ShearAlfaExplanation, true);
            var colc = new TableColumnDefinition("c", "c", new PLConverter(), Strings.DictionaryConcreteResultsString_ShearCExplanation, true);
            var colVrds = new TableColumnDefinition("vrds_b", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,sb"), new ForceConverter(), Strings.DictionaryConcreteResultsString_ShearVRdsbExplanation, true);

            // All five columns are always present, since nothing here depends on the result's
            // values. List order is the display order.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>()
            {
                colnb,
                colasw,
                colalpha,
                colc,
                colVrds
            };
            List<object> objects = new List<object>();
            objects.Add(this.actResult);

            if (objects.Count == 0)
            {
                return null;
            }

            return new SimpleTable(objects, cols);
        }
    }
}
