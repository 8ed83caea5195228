/*
 * Sets up the weld results table for the Canadian report. It is a SpecialReportBuilder bound to
 * the Weld output type, and it registers one column for each weld property on the table manager it
 * inherits.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.Report.HtmlReport.CAN
{
    public class WeldReportBuilderCAN : SpecialReportBuilder
    {
        public WeldReportBuilderCAN(
            IEnumerable<BaseCheckResData> results,
            StringBuilder report,
            ConnItemReportModel model,
            IList<ExplanationTableItem> explanationTable,
            bool explanation
            )
            : base(results, report, model, explanationTable, explanation, ConnOutputType.Weld)
        { }

        /// <summary>
        /// Columns are registered in a fixed sequence. Value columns pair a header with a symbol,
        /// subscript, sign, tooltip key and explanation item, and a name column pairs a header with
        /// a label only.
        /// </summary>
        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("MaterialCaption", TableType.MainTable), new ColValue("MaterialName", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("T", "h", thcSign, "WeldSizeTTT", ExplanationTableItem.Th, TableType.MainTable), new ColValue("DesignedThicknessStr", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("L", "s", thcSign, "LegSizeCaptionTT", ExplanationTableItem.Ls, TableType.MainTable), new ColValue("LegSizeStr", scc, false, "class=\"right\" "), false);
            // The two length columns use plc, while the descriptive columns use scc.
            repTabMan.RegCol(new ColValHead("L", null, thcSign, "Length", ExplanationTableItem.L, TableType.MainTable), new ColValue("Length", plc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("L", "c", thcSign, "CritElemLengthCaptionTT", ExplanationTableItem.Lc, TableType.MainTable), new ColValue("LengthElem", plc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
            // The Fw and Ut columns are the only ones that pass true as the third ColValue
            // argument.
            repTabMan.RegCol(new ColValHead("F", "w", fcSign, "WeldForceElem", ExplanationTableItem.Fw, TableType.MainTable), new ColValue("Fn", fc, true, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("V", "r", fcSign, "WeldResistance", ExplanationTableItem.Vrw, TableType.MainTable), new ColValue("Rnd", fc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckStress", chc, true, "class=\"right\" "), false);
            // Detailing is the only column registered through RegBaseCol, and its last argument is
            // isDetailing, not false.
            repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, "class=\"right\" "), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
        }
    }
}
