/*
 * Builds a three-row HTML table that compares the design forces of one load combination with two
 * sets of resistance forces, one row for each component N, My and Mz. Table() gets the force and
 * bending-moment unit signs for the current culture, defines a name column and three value
 * columns, and fills them with ResistanceForcesVM rows. Each row's index picks the component. The
 * column keys "Name", "X1", "X2" and "X3" match the ResistanceForcesVM properties, which read Fd,
 * Fu1 and Fu2.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableResistanceForces : HtmlTable
    {
        private ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi;

        public HtmlTableResistanceForces(ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi, ResourceDictionary resources) : base (resources)
        {
            this.resultDiagramCapacityOneCombi = resultDiagramCapacityOneCombi;
        }

        public override SimpleTable Table()
        {
            // Each unit label is the converter's output for the value 1 with the "htmlSign"
            // parameter and the current thread culture. It is later put in brackets after each
            // row's name.
            string forceUnit = new CI.Common.UnitConverters.ForceConverter()
                                .Convert(1d, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentCulture)
                                .ToString();
            string momentUnit = new CI.Common.UnitConverters.BendMomentConverter()
                                    .Convert(1d, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentCulture)
                                    .ToString();

            TableColumnDefinition colName = new TableColumnDefinition("Name", Resources.DictionaryConcreteResultsString_TableCapacityType, null, "");
            TableColumnDefinition colX1 = new TableColumnDefinition("X1",
                        ProtocolHelpersCs.WriteSubscriptValue("F", "Ed"), null, Resources.DictionaryConcreteResultsString_CapacityFEdExplanation);
            TableColumnDefinition colX2 = new TableColumnDefinition("X2",
                        ProtocolHelpersCs.WriteSubscriptValue("F", "Rd1"), null, Resources.DictionaryConcreteResultsString_CapacityFRd1Explanation);
            TableColumnDefinition colX3 = new TableColumnDefinition("X3",
                        ProtocolHelpersCs.WriteSubscriptValue("F", "Rd2"), null, Resources.DictionaryConcreteResultsString_CapacityFRd2Explanation);

            // These columns pass null as their converter, because the row values are already
            // unit-converted strings produced inside ResistanceForcesVM.
            colX1.ConverterParameter = "N";
            colX2.ConverterParameter = "My";
            colX3.ConverterParameter = "Mz";


            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(colName);
            cols.Add(colX1);
            cols.Add(colX2);
            cols.Add(colX3);

            List<object> rows = new List<object>();

            string forceSufix = " [" + forceUnit + "]";
            string momentSufix = " [" + momentUnit + "]";


            // Index 0, 1 and 2 select N, My and Mz in the ResistanceForcesVM getters. The N row
            // gets the force suffix and the two moment rows get the moment suffix, so the first
            // row's name reads N followed by " [" + forceUnit + "]".
            rows.Add(new ResistanceForcesVM(new HtmlString(ProtocolHelpersCs.WriteSubscriptValue("N", "") + forceSufix), resultDiagramCapacityOneCombi, 0));
            rows.Add(new ResistanceForcesVM(new HtmlString(ProtocolHelpersCs.WriteSubscriptValue("M", "y") + momentSufix), resultDiagramCapacityOneCombi, 1));
            rows.Add(new ResistanceForcesVM(new HtmlString(ProtocolHelpersCs.WriteSubscriptValue("M", "z") + momentSufix), resultDiagramCapacityOneCombi, 2));


            if (rows.Count == 0)
                return null;

            return new SimpleTable(rows, cols);
        }
    }
}
