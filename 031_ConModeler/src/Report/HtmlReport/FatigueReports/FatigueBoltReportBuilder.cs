/*
 * Writes the fatigue bolt section of a connection report through the ReportBuilderBase machinery.
 * AppendReportData writes the main table and then the explanations, and skips everything when
 * there are no results. AddMainTable registers seven columns and writes the header. It then writes
 * one row per bolt result grouped by plate, each with a freshly drawn plate-shape PNG, and finally
 * rows for bolts not assigned to a plate. Depending on the setup, explanations become a separate
 * inline table or entries in the shared explanation list.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract.FatigueData;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.BaseOutput.Data;
using PrideZa.ConDesignProposer.Common.Utils;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Data.ExtremeLimitData;
using SyneLin.OpenModel.Connection;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Web;

namespace ConModeler.Report.HtmlReport.FatigueReports
{
    public class FatigueBoltReportBuilder : ReportBuilderBase
    {
        #region Constructor
        /// <summary>
        /// The base receives the FatigueBolt output type; everything else is passed through
        /// unchanged.
        /// </summary>
        public FatigueBoltReportBuilder(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable,
                                   bool explanation)
            : base(baseCheckResults, sb, model, explanationTable, explanation, ConnOutputType.FatigueBolt)
        {
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Columns are registered in display order; the grade column's last argument comes from
        /// showBAName, and the others pass false.
        /// </summary>
        public override void RegisterColumns()
        {
            // SHAPE
            repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue(String.Empty, null, false), false);
            // BOLT
            repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false), false);
            // BOLT ASSEMBLY
            repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false), showBAName);
            // LOAD CASE
            repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false), false);
            // NORMAL STRESS
            repTabMan.RegCol(new ColValHead("Δσ", null, scSign, "NormalStress", ExplanationTableItem.NormalStress), new ColValue("NormalStress", sc, true), false);
            // SHEAR STRESS
            repTabMan.RegCol(new ColValHead("Δτ", null, scSign, "ShearStress", ExplanationTableItem.ShearStress), new ColValue("ShearStress", sc, true), false);
            // ELASTIC
            repTabMan.RegCol(new ColNameHead("ElasticCaption", TableType.MainTable), new ColValue("LimitCheckStatus", owc, false), false);
        }

        /// <summary>
        /// Finds the plate by its index in AllPlates and draws its outline with dimension lines
        /// into a 2D scene. It writes that scene as a 100 by 100 PNG into the model's output
        /// directory and returns an img tag for it.
        /// </summary>
        private string GetPlateShapeSource(int plateNum)
        {
            var plate = model.Editor.ConnectionModel.AllPlates[plateNum];

            uint uniqueDiagramNr = (uint)Guid.NewGuid().GetHashCode();
            uint inFileDiagramNr = 1;

            var prev = new CI.SceneDrw2D.Scene2D();
            ConnItemReportModel.DrawPlateShape(prev, plate, model.Editor.ConnectionModel, false, model.Editor.Owner.UnitsProvider, addDimensionLines: true, false, true);
            // The random number and the value 1 are joined as text; for example, 456 and 1 give
            // picPlateBLT4561.png.
            String fileName = Path.Combine(model.OutputDir, "picPlateBLT" + uniqueDiagramNr + inFileDiagramNr + ".png");
            ConnReportHelper.CreatePNGFileFromScene2D(prev, 100, 100, fileName);

            return string.Format("<img src=\"{0}\" alt=\"\" />\r\n", fileName);
        }
        #endregion Methods

        #region ReportBuilderBase Members

        public override void AppendReportData()
        {
            // With no results, no header, table or explanation is written.
            if (!results.Any())
                return;

            AddMainTable();
            // Design data and formulas are not written by this method.
            AddExplanations();
        }

        public override void AddMainTable()
        {
            if (results.ToList().Count > 0)
            {
                // Registration must happen before GetHeaderArray supplies the header row.
                RegisterColumns();
                ProtocolHelpersCs.AppendHeaderTableLine2(ConnReportHelper.TableBodyRow.tBFatigue,
                                                         sb, GetTableHeader(), cultureInfo,
                                                         repTabMan.GetHeaderArray());
                // plate, list of bolt-results
                IDictionary<int, IList<FatigueBoltCheckResData>> res;
                IList<FatigueBoltCheckResData> unassignedNr;
                // The false flag is what separates this call from the anchor builder's call, which
                // passes true; results are keyed by plate index, and bolts without a plate go to
                // unassignedNr.
                model.GetGroupedFatigueBoltResults(out res, out unassignedNr, false);

                foreach (var r in res)
                {
                    // This flag marks only the first row of each plate group. The group size is
                    // passed with every row: two bolts on one plate give isFirst true then false,
                    // both with count 2.
                    bool isFirst = true;

                    foreach (var resData in r.Value)
                    {
                        // The plate picture is regenerated for each row, so every bolt result
                        // writes its own PNG file.
                        repTabMan.CollectRowData(resData, isFirst, GetPlateShapeSource(r.Key),  r.Value.Count);
                        ConnReportHelper.AppendTableLineWithAttributes(sb, repTabMan.GetColumnValuesArray(), "");
                        isFirst = false;
                    }
                }
                //Unassigned bolts
                foreach (var boltData in unassignedNr)
                {
                    // Unassigned bolts use a separate collect method and column array and are
                    // appended as plain lines without attributes.
                    repTabMan.CollectUnassignedRowData(boltData);

                    ConnReportHelper.AppendTableLine2(sb, repTabMan.GetUnassignedColumnValuesArray());
                }
                // Closes the table once grouped and unassigned rows are all written.
                sb.AppendLine("</table>");
            }
        }

        public void AddDesignDataTable()
        {
            // Returns without output when no design table data was collected.
            if (!repTabMan.IsAnyDesignTableData())
                return;

            // Adding bolts table
            string tableId = "ResTable_BoltsDesign_" + Guid.NewGuid().ToString();
            // The caption and table are localized with model.RequiredCulture, while the chapter
            // header uses cultureInfo.
            var designData = resources.GetString("DesignData", model.RequiredCulture);
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, designData, tableId, false, false, cultureInfo));

            // The table takes rows from resultDataList and column definitions from repTabMan,
            // without alternating row backgrounds.
            var designDataReport = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(resultDataList, repTabMan.GetDesignDataTableColumnDefinitions())
            { UseAlternatingRowBackground = false }, model.RequiredCulture).ToHtmlString();
            sb.Append(designDataReport);
        }

        public override void AddFormulas()
        {
        }

        public override void AddExplanations()
        {
            // Only the formula and summary explanation types produce anything; other types leave
            // the report unchanged.
            if (model.Setup.ExplanationTableType == ExplanationTableType.WithFormulas)
            {
                // creates a header for the explation table
                string htmlIdHeader = "ChapterHeader" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resources.GetString("Explanation", cultureInfo), htmlIdHeader, false, false, cultureInfo));
                sb.AppendLine("<table class=\"nogrid\">");
                repTabMan.AddSeparatedExplanations(sb);
                sb.AppendLine("</table>");
            }
            else if (model.Setup.ExplanationTableType == ExplanationTableType.WithSummaryExplanations)
            {
                // Summary mode writes no HTML; entries go into the explanation list supplied at
                // construction.
                repTabMan.AddSummaryExplanations(explanationTable);
            }
        }

        #endregion ReportBuilderBase Members
    }
}
