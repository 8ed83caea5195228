/*
 * Builds a one-row table of the intermediate shear values used for the cracked case of a single
 * combination result, for output through HtmlTable. The constructor stores the result and passes
 * the resources to the base class. Table defines nine fixed columns from a key, a header, a
 * converter and a translated explanation. It returns them together with the stored result as a
 * SimpleTable.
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
    public class HtmlTableShearIntermediateResultsCrackedEc2 : HtmlTable
    {
        /// <summary>
        /// This result is the only row of the table and is assigned once in the constructor.
        /// </summary>
        private IResULSShearOneCombiEC2 actResult;

        public HtmlTableShearIntermediateResultsCrackedEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Every column here has the same argument layout: key, header, converter, explanation,
            // and true as the last argument.
            var colcrdc = new TableColumnDefinition("crdc", ProtocolHelpersCs.WriteSubscriptValue("C", "Rd,c"), new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearCRdcExplanation, true);
            var colk = new TableColumnDefinition("k", "k", new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearkExplanation, true);
            var colk1 = new TableColumnDefinition("k1", ProtocolHelpersCs.WriteSubscriptValue("k", "1"), new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_Sheark1Explanation, true);
            var colrhol = new TableColumnDefinition("rhol", ProtocolHelpersCs.WriteSubscriptValue("ρ", "l"), new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearRolExplanation, true);
            var colsigmacp = new TableColumnDefinition("sigmacp", ProtocolHelpersCs.WriteSubscriptValue("σ", "cp"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearSigmacpExplanation, true);
            var colsigmawd = new TableColumnDefinition("sigmawd", ProtocolHelpersCs.WriteSubscriptValue("σ", "wd"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearSigmawdExplanation, true);
            // The vmin column uses StressConverter, while the ni and ni1 columns next to it use
            // CoeffConverter, so the header letter v does not decide the unit handling.
            var colvmin = new TableColumnDefinition("vmin", ProtocolHelpersCs.WriteSubscriptValue("v", "min"), new StressConverter(), Strings.DictionaryConcreteResultsEc2_ShearNyMinExplanation, true);
            // The key ni is displayed as plain v, and ni1 as v with subscript 1. The header text
            // does not follow the key.
            var colni = new TableColumnDefinition("ni", "v", new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearNyExplanation, true);
            var colni1 = new TableColumnDefinition("ni1", ProtocolHelpersCs.WriteSubscriptValue("v", "1"), new CoeffConverter(), Strings.DictionaryConcreteResultsEc2_ShearNy1Explanation, true);

            // The nine columns are listed in display order and none is conditional, unlike the chi
            // column of the base table.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>()
            {
                colcrdc,
                colk,
                colk1,
                colrhol,
                colsigmacp,
                colsigmawd,
                colvmin,
                colni,
                colni1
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
