/*
 * Builds a one-row table of the shear values used for the plain case of a single combination
 * result, for output through HtmlTable. The constructor stores the result and passes the resources
 * to the base class. Table defines six fixed columns, each with a key, a header, a converter and a
 * translated explanation. It combines them with the stored result in a SimpleTable.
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
    public class HtmlTableShearIntermediateResultsPlainEc2 : HtmlTable
    {
        /// <summary>
        /// This result is the table's single row and is set once in the constructor.
        /// </summary>
        private IResULSShearOneCombiEC2 actResult;

        public HtmlTableShearIntermediateResultsPlainEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // The key kp is displayed as plain k, the same header that the cracked table uses for
            // its key k. Only the key tells the two apart.
            var colkp = new TableColumnDefinition("kp", "k", new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearKpExplanation, true);
            // The key ac is headed A with subscript cc and uses PLLConverter, the same converter
            // as the asl column of the base table.
            var colAc = new TableColumnDefinition("ac", ProtocolHelpersCs.WriteSubscriptValue("A", "cc"), new PLLConverter(), Strings.DictionaryConcreteResultsEc2_ShearAcExplanation, true);
            // The sigmacp column uses the same key, header, converter and explanation as in the
            // cracked and prestress tables.
            var colsigmacp = new TableColumnDefinition("sigmacp", ProtocolHelpersCs.WriteSubscriptValue("σ", "cp"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearSigmacpExplanation, true);
            var colsigmaclim = new TableColumnDefinition("sigmaclim", ProtocolHelpersCs.WriteSubscriptValue("σ", "c,lim"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearSigmaclimExplanation, true);
            var colfcvd = new TableColumnDefinition("fcvd", ProtocolHelpersCs.WriteSubscriptValue("f", "cvd"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearFcvdExplanation, true);
            var colfctd = new TableColumnDefinition("fctd", ProtocolHelpersCs.WriteSubscriptValue("f", "ctd"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearFctdExplanation, true);

            // The six columns are listed in display order and do not depend on the result.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>()
            {
                colkp,
                colAc,
                colsigmacp,
                colsigmaclim,
                colfcvd,
                colfctd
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
