/*
 * Builds a one-row summary table of the shear check for a single combination result, for output
 * through HtmlTable. The constructor stores the result and passes the resources to the base class.
 * Table defines eight columns covering the acting forces, the resistance, the check zone, the
 * clause, the check value, its limit and the result. Some columns share a converter and are told
 * apart by a ConverterParameter, which is set after the column is constructed and before the
 * column list is built.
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
    public class HtmlTableSummaryShearEc2 : HtmlTable
    {
        /// <summary>
        /// This result is the table's single row and is assigned once in the constructor.
        /// </summary>
        private IResULSShearOneCombiEC2 actResult;

        public HtmlTableSummaryShearEc2(IResULSShearOneCombiEC2 actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            var colVed = new TableColumnDefinition("ved", ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"), new ForceConverter(), Strings.DictionaryConcreteResultsString_ConcreteVEdExplanation, true);
            var colfdN = new TableColumnDefinition("Fd.N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), Strings.DictionaryConcreteResultsString_ConcreteNEdExplanation, true);
            var colvrdc = new TableColumnDefinition("vrd", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"), new ForceConverter(), Strings.DictionaryConcreteResultsEc2_ShearVRdExplanation, true);
            // The check zone and clause columns both use ShearConvertor. The ConverterParameter
            // set right after each one ("checkzone" or "method") is all that differs between them
            // for the converter.
            var colcheckzone = new TableColumnDefinition("Reduction", Strings.DictionaryConcreteResultsEc2_ShearCheckZone, new ShearConvertor(), Strings.DictionaryConcreteResultsEc2_ShearCheckZoneExplanation, true);
            colcheckzone.ConverterParameter = "checkzone";
            var colclause = new TableColumnDefinition("method", Strings.DictionaryConcreteResultsEc2_ShearClause, new ShearConvertor(), Strings.DictionaryConcreteResultsEc2_ShearClauseExplanation, true);
            colclause.ConverterParameter = "method";
            // The check value and limit columns share CheckValueConverter and differ only in key,
            // header and explanation.
            var colcheckValue = new TableColumnDefinition("CheckValue", Strings.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Strings.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var colLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Strings.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Strings.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            var colResult = new TableColumnDefinition("Result", Strings.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Strings.DictionaryConcreteResultsString_ExplanationConcreteCheck);
            // The VEd and NEd columns both use ForceConverter and get the parameters Vz and N
            // here. The VRd column also uses ForceConverter but gets no parameter.
            colVed.ConverterParameter = "Vz";
            colfdN.ConverterParameter = "N";
            // The eight columns are listed in display order, from the acting forces through the
            // resistance to the check outcome.
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>()
            {
                colVed,
                colfdN,
                colvrdc,
                colcheckzone,
                colclause,
                colcheckValue,
                colLimitCheckValue,
                colResult,
            };

            // The row list holds only the stored result, so the summary always has one row.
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
