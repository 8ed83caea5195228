/*
 * Builds a one-row table for the strain-range check of a single EC2 crack-width combination.
 * Table() defines five columns: strain range, its limit, utilisation, utilisation limit and
 * verdict. It then wraps the stored result in an HtmlTableDeltaStrainVM, which computes the ratio
 * and pass/fail shown in the last columns.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableDeltaStrain:HtmlTable
    {
        /// <summary>
        /// Result for one load combination. It is set once in the constructor and read each time
        /// Table() builds its row.
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        public HtmlTableDeltaStrain(System.Windows.ResourceDictionary resources, GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) : base(resources)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        /// <summary>
        /// The order of the list is the left-to-right column order. Each key string (RangeOfStrain,
        /// RangeOfStrain_lim, CheckValue, LimitCheckValue, Result) matches a property name on
        /// HtmlTableDeltaStrainVM, so renaming either side breaks the pairing.
        /// </summary>
        public override SimpleTable Table()
        {
            // Both strain columns use StrainConverter, so the value and its limit display in the
            // same unit and can be compared side by side.
            var RangeOfStrainColumn = new TableColumnDefinition("RangeOfStrain", ProtocolHelpersCs.WriteSubscriptValue("Δε", "ct"), new CI.Common.UnitConverters.StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationDeltaStrain, true);
            var RangeOfStrain_limColumn = new TableColumnDefinition("RangeOfStrain_lim", ProtocolHelpersCs.WriteSubscriptValue("Δε", "ct,lim"), new CI.Common.UnitConverters.StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationDeltaStrainMax, true);
            var checkValueColumn = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var limitCheckValueColumn = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // The Result column uses the other constructor form, with null in the fourth slot and
            // the explanation fifth, instead of ending with true like the columns above.
            var resultColumn = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(RangeOfStrainColumn);
            columns.Add(RangeOfStrain_limColumn);
            columns.Add(checkValueColumn);
            columns.Add(limitCheckValueColumn);
            columns.Add(resultColumn);

            List<object> data = new List<object>();
            // The row object is built here, so its ratio and verdict are recomputed from the field
            // on every Table() call.
            data.Add(new HtmlTableDeltaStrainVM(this.resSLSCrackWidthOneCombiEC2));
            if (data.Count == 0)
                return null;
            return new SimpleTable(data, columns);
        }
    }
}
