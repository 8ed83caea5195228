/*
 * Builds the one-row summary table of the brittle-failure check: the design forces, the
 * exploitation value, its limit and the check result. Table() reads every column straight off the
 * stored result object, which is the only row. The first three columns use dotted paths into its
 * Fd member. The last three take their paths from nameof on the result's properties.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Converter;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableBrittleFailureSummary : HtmlTable
    {
        IResSLSBrittleFailure actResult;
        public HtmlTableBrittleFailureSummary(IResSLSBrittleFailure actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Get unit and convert it
            TableColumnDefinition fdn = new TableColumnDefinition("Fd.N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_FrequentNEdExplanation, true);
            TableColumnDefinition fdmy = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_FrequentMEdyzExplanation, true);
            TableColumnDefinition fdmz = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_FrequentMEdyzExplanation, true);
            // nameof keeps these three paths in step with the property names of
            // IResSLSBrittleFailure, so a rename there is caught at build time instead of silently
            // emptying the column.
            TableColumnDefinition checkValue = new TableColumnDefinition(nameof(actResult.CheckValue), Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            TableColumnDefinition limitValue = new TableColumnDefinition(nameof(actResult.LimitCheckValue), Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
            // This column uses another constructor overload: null sits in the slot where the other
            // columns pass their explanation, and the explanation text comes last.
            TableColumnDefinition result = new TableColumnDefinition(nameof(actResult.Result), Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Only the three force columns get a converter parameter, named after the force
            // component each one reads.
            fdn.ConverterParameter = "N";
            fdmy.ConverterParameter= "My";
            fdmz.ConverterParameter= "Mz";

            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(fdn);
            cols.Add(fdmy);
            cols.Add(fdmz);
            cols.Add(checkValue);
            cols.Add(limitValue);
            cols.Add(result);

            List<object> rows = new List<object>();
            rows.Add(actResult);

            if (rows.Count == 0)
            {
                return null;
            }

            return new SimpleTable(rows, cols);
        }
    }

}
