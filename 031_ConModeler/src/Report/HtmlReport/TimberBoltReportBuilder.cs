/*
 * Configures the bolt report section for timber connections: it turns off the warning message and
 * registers the main-table columns for shape, item name, grade, load case, and tension and shear
 * force. All columns are hidden by default except grade, which follows showBAName, so the other
 * columns appear only when listed as visible or when no visible list is set. The shape column has
 * an empty property name, which matches no property in CollectRowData; its cell can only come from
 * the image cell added on a first pass.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.Report.HtmlReport
{
    public class TimberBoltReportBuilder : ConnectorReportBuilder
    {
        public TimberBoltReportBuilder(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType) 
            : base(boltResults, report, model, explanationTable, explanation, boltOutputType)
        {
            AddWarningMessage = false;
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(string.Empty, null, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), showBAName);
            repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
            // Force columns use the force converter fc and register a ColValHead, so they also
            // supply entries to the explanation tables.
            repTabMan.RegCol(new ColValHead("F", "t", fcSign, "BoltTensionForce", ExplanationTableItem.Ft, TableType.MainTable, null, null, null), new ColValue("BoltTensionForce", fc, true, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForce", ExplanationTableItem.V, TableType.MainTable, null, null, null), new ColValue("BoltShearForce", fc, true, "class=\"right\" "), false);
        }
    }
}
