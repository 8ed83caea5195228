/*
 * Builds a one-row table for the brittle-failure area check from the result passed to the
 * constructor. Table() defines six columns. Each column pairs a property path with a subscripted
 * header, a unit converter and an explanation text taken from Resources. The stored result object
 * itself is the single row, so each path is read straight off it. Every call creates new column
 * and row lists, so repeated calls give independent tables.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Converter;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint.Results;
using PrideZa.Translation;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableBrittleFailureArea : HtmlTable
    {
        /// <summary>
        /// The result read by Table(); it is set once in the constructor and never replaced.
        /// </summary>
        IResSLSBrittleFailure actResult;
        public HtmlTableBrittleFailureArea(IResSLSBrittleFailure actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Get unit and convert it
            TableColumnDefinition my = new TableColumnDefinition("CrackingForces.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_FrequentMEdyzExplanation, true);
            TableColumnDefinition z = new TableColumnDefinition("Z", "z", new PLConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureLeverArmExplanation, true);
            TableColumnDefinition fyk = new TableColumnDefinition("Fyk", ProtocolHelpersCs.WriteSubscriptValue("f", "yk"), new StressConverter(), Resources.DictionaryConcreteResultsString_MaterialfykExplanation, true);
            TableColumnDefinition asinp= new TableColumnDefinition("Asinp", ProtocolHelpersCs.WriteSubscriptValue("A", "s,inp"), new PLLConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureAsinpExplanation, true);
            TableColumnDefinition asreq = new TableColumnDefinition("Asreq", ProtocolHelpersCs.WriteSubscriptValue("A", "s,req"), new PLLConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureAsreqExplanation, true);
            TableColumnDefinition asmin= new TableColumnDefinition("Asmin", ProtocolHelpersCs.WriteSubscriptValue("A", "s,min"), new PLLConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureAsminExplanation, true);

            // Only the moment column gets a converter parameter; the other five columns keep the
            // default.
            my.ConverterParameter = "My";

            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(my);
            cols.Add(z);
            cols.Add(fyk);
            cols.Add(asinp);
            cols.Add(asreq);
            cols.Add(asmin);

            // The result is added as-is rather than wrapped, so a path such as CrackingForces.My
            // must exist on the runtime type of that object.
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
