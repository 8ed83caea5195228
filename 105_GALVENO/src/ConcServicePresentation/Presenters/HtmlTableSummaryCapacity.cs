/*
 * Builds a one-row HTML summary of the capacity check for one load combination. It shows the
 * design forces N, My and Mz, the check method, the exploitation value, its limit and the check
 * result. Table() combines the interaction-diagram check type from the setup with the method
 * recorded in the result to write the check-method column's explanation. It then wraps the result
 * in a single SummaryCapacityVM, whose property names match the column keys.
 */
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Setup.Concrete;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Web;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSummaryCapacity : HtmlTable
    {
        private ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi;

        private IConcSetup setup;

        public HtmlTableSummaryCapacity(ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi, ResourceDictionary resources, IConcSetup setup) : base(resources)
        {
            this.resultDiagramCapacityOneCombi = resultDiagramCapacityOneCombi;
            this.setup = setup;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition colNEd = new TableColumnDefinition("N",
                        ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_CapacityNEdExplanation);
            TableColumnDefinition colMEdy = new TableColumnDefinition("My",
                        ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_CapacityMEydExplanation);
            TableColumnDefinition colMEdz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_CapacityMEzdExplanation);


            // The setup's configured check type is mapped to a flag so that the explanation
            // converter can describe the configured method. myCheckType instead names the method
            // actually stored in the result.
            IntDiagCheckMethodFlags intDiagCheckMethodType = IntDiagramCheck.GetFlagFromMethod(setup.InteractionDiagramCheckType);

            string intDiagCheckExplanation = new TypeIntDiagramExplanationConverter().Convert(intDiagCheckMethodType, null, null, null) as string;
            string myCheckType = new TypeIntDiagramConverter().Convert(resultDiagramCapacityOneCombi.CheckMethod, null, null, null) as string;
            

            
            // This column and the Result column use the five-argument constructor, with null in
            // the fourth slot and the explanation last. The joined explanation reads "<result
            // method>: <setup explanation>".
            TableColumnDefinition colMyType = new TableColumnDefinition("CheckMethod", Resources.DictionaryConcreteResultsString_TableCapacityType,
                new TypeIntDiagramConverter(), null, myCheckType + ": " + intDiagCheckExplanation);
            TableColumnDefinition colCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), 
                Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
            TableColumnDefinition colLimit = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(),
                Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
            TableColumnDefinition colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(),
                null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
            // The component names are passed as parameters to ForceConverter and
            // BendMomentConverter for the three force columns. The check columns set no parameter.
            colNEd.ConverterParameter = "N";
            colMEdy.ConverterParameter = "My";
            colMEdz.ConverterParameter = "Mz";



            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(colNEd);
            cols.Add(colMEdy);
            cols.Add(colMEdz);
            cols.Add(colMyType);
            cols.Add(colCheckValue);
            cols.Add(colLimit);
            cols.Add(colResult);


            List<object> rows = new List<object>();

            // There is exactly one row, for the single combination held by this table. CheckValue
            // and LimitCheckValue are both formatted by CheckValueConverter.
            rows.Add(new SummaryCapacityVM(this.resultDiagramCapacityOneCombi));

            if (rows.Count == 0)
                return null;

            return new SimpleTable(rows, cols);
        }
    }
}
