/*
 * Builds the HTML fragments of a Canadian check-results report that explain the bolt and anchor
 * check tables and show connection stiffness and buckling results. Each method appends markup to a
 * shared StringBuilder and localizes its text through the project resource manager with the
 * model's RequiredCulture. The explanation code either writes an inline symbol legend when
 * ExplanationTableType is 0, or adds ExplanationTableItem entries without duplicates to a
 * caller-supplied list when it is 1. CreateOnePageReport picks the sections from the connection's
 * AnalysisCheck type. The stiffness sections also render one PNG diagram per result row into
 * model.OutputDir on the WPF dispatcher and link each one by file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Properties;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;

namespace ConModeler.Report.HtmlReport.Canada
{
    partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
    {
        /// <summary>
        /// Writes the inline legend for the anchor check table, but only when at least one anchor
        /// is present. With an empty list nothing is appended, not even the header. The rows list
        /// the applied forces, then the steel, breakout, pullout, side-face blowout and pryout
        /// resistances, then the utilizations.
        /// </summary>
        private void AddResTableExplanation(IList<BoltCheckResData> anchors, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            ResourceManager resourceManager = Resources.ResourceManager;
            if (anchors.Any())
            {
                // A fresh GUID on every call keeps the header id unique when several explanation
                // headers land in the same report page.
                string headerid = "ChapterHeader" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), headerid,
                    false, false, model.RequiredCulture));
                // The legend is a table without grid lines. Each AppendTableLine call below pairs
                // a symbol with its localized description.
                sb.AppendLine("<table class=\"nogrid\">");
                // WriteSubscriptValue("N", "f") renders N with subscript f. Every other symbol
                // below uses the same base-plus-subscript pattern.
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "f"), resourceManager.GetString("CISC_BoltTensionForce", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "f"), resourceManager.GetString("BoltShearForce", model.RequiredCulture));

                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "sar"), resourceManager.GetString("CISC_AnchorTensionRes", model.RequiredCulture));
                // The N_cbr row is always written and only its text changes. When the analysis
                // setup's cone breakout check type does not call for the tension breakout check,
                // the row shows the warning resource instead of the resistance description.
                if (AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
                {
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "cbr"), resourceManager.GetString("CISC_AnchorTensionBreakoutRes", model.RequiredCulture));
                }
                else
                {
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "cbr"), resourceManager.GetString("ConeBreakoutResistanceWarning", model.RequiredCulture));
                }
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "cpr"), resourceManager.GetString("CISC_AnchorPulloutRes", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "sbr"), resourceManager.GetString("CISC_AnchorSidefaceBlowoutRes", model.RequiredCulture));

                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "sar"), resourceManager.GetString("CISC_AnchorShearRes", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "cbr"), resourceManager.GetString("CISC_AnchorShearBreakoutRes", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "cpr"), resourceManager.GetString("CISC_AnchorPryoutRes", model.RequiredCulture));

                // Tension utilization is always listed. The shear and combined tension-shear rows
                // appear only when the editor reports bolt shear as available.
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), resourceManager.GetString("UtilizationTens", model.RequiredCulture));
                if (model.Editor.IsBoltShearAvailable())
                {
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), resourceManager.GetString("UtilizationShear", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), resourceManager.GetString("CISC_UtilizationTensShear", model.RequiredCulture));
                }
                sb.AppendLine("</table>");
            }
        }

        /// <summary>
        /// Legend for the anchor gap check in compression, as its resource keys name it. It lists
        /// compressive force, shear force and bending moment, their resistances, and the bending
        /// and combined compression-bending utilizations. Like the tension legend, it writes
        /// nothing for an empty anchor list.
        /// </summary>
        private void AddResTableExplanationAnchorsCompression(IList<BoltCheckResData> anchors, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            ResourceManager resourceManager = Resources.ResourceManager;
            if (anchors.Any())
            {
                string headerid = "ChapterHeader" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), headerid,
                    false, false, model.RequiredCulture));
                sb.AppendLine("<table class=\"nogrid\">");

                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("C", "f"), resourceManager.GetString("CISC_AnchorGapBoltCompressiveForce", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "f"), resourceManager.GetString("BoltShearForce", model.RequiredCulture));
                // The bending moment symbol is a plain M without a subscript, unlike every other
                // row in this legend.
                ConnReportHelper.AppendTableLine(sb, ("M"), resourceManager.GetString("CISC_AnchorGapBendingMoment", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("C", "r"), resourceManager.GetString("CISC_AnchorGapCompressiveResistance", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "r"), resourceManager.GetString("CISC_AnchorGapShearResistance", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("M", "r"), resourceManager.GetString("CISC_AnchorGapMomentResistance", model.RequiredCulture));

                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "b"), resourceManager.GetString("CISC_AnchorGapUtilizationBending", model.RequiredCulture));
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "cb"), resourceManager.GetString("CISC_AnchorGapUtilizationCompressionBending", model.RequiredCulture));
                sb.AppendLine("</table>");
            }
        }

        /// <summary>
        /// Explanation for the bolt and pres tables. The pres and bolts lists decide the content,
        /// and nothing is written unless explanations are enabled in the report setup.
        /// </summary>
        private void AddResTableExplanation(IList<BoltCheckResData> pres, IList<BoltCheckResData> anchors, IList<BoltCheckResData> bolts, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // animals is true when either pres or bolts has entries. The anchors list plays no
            // part in this test.
            bool animals = pres.Any() || bolts.Any();
            if (model.Setup.Explanation && animals)
            {
                ResourceManager resourceManager = Resources.ResourceManager;
                // Type 0 writes the legend inline here. Type 1, handled below, only records which
                // items a shared explanation table must contain. The two checks are separate ifs,
                // so any other value produces no output.
                if (model.Setup.ExplanationTableType == 0)
                {
                    string headerid = "ChapterHeader" + Guid.NewGuid().ToString();
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), headerid,
                            false, false, model.RequiredCulture));
                    sb.AppendLine("<table class=\"nogrid\">");
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("F", "t"), resourceManager.GetString("CISC_BoltTensionForce", model.RequiredCulture)); 
                    // V_f, V_r and the shear utilization rows all follow the same
                    // IsBoltShearAvailable test. A report without bolt shear therefore shows only
                    // the tension-related symbols.
                    if (model.Editor.IsBoltShearAvailable())
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "f"), resourceManager.GetString("BoltShearForce", model.RequiredCulture));
                    }
                    // Each list adds its own rows. bolts adds tension, bearing and, when shear is
                    // available, shear resistance. pres adds tension and slip resistance. When
                    // both lists are non-empty, both groups are written one after the other.
                    if (bolts.Any())
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("T", "r"), resourceManager.GetString("BoltTensionResistanceTr", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("B", "r"), resourceManager.GetString("BoltBearingResistanceBr", model.RequiredCulture));
                        if (model.Editor.IsBoltShearAvailable())
                        {
                            ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "r"), resourceManager.GetString("BoltShearResistanceVr", model.RequiredCulture));
                       } 
                    }
                    if (pres.Any())
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("T", "r"), resourceManager.GetString("BoltTensionResistanceTr", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "s"), resourceManager.GetString("SlipResistanceVs", model.RequiredCulture));
                    }
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), resourceManager.GetString("UtilizationTens", model.RequiredCulture));
                    if (model.Editor.IsBoltShearAvailable())
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), resourceManager.GetString("UtilizationShear", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), resourceManager.GetString("UtilizationTensShearUTTS", model.RequiredCulture));
                    }
                    sb.AppendLine("</table>");
                }
                // Each item is added only if it is absent, so several sections can feed the same
                // list without duplicates. The list keeps the order in which items first appeared.
                // In this mode explanationTable must not be null, because unlike the stiffness
                // methods this code does not check for null.
                if (model.Setup.ExplanationTableType == 1)
                {
                    // Ft, Tr, Vr, Br and Utt are ensured in every case. The remaining items depend
                    // on bolt shear, on pres being non-empty, or on GetIsDataBp.
                    if (!explanationTable.Contains(ExplanationTableItem.Ft))
                    {
                        explanationTable.Add(ExplanationTableItem.Ft);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Tr))
                    {
                        explanationTable.Add(ExplanationTableItem.Tr);
                    }

                    if (model.Editor.IsBoltShearAvailable() && !explanationTable.Contains(ExplanationTableItem.V))
                    {
                        explanationTable.Add(ExplanationTableItem.V);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Vr))
                    {
                        explanationTable.Add(ExplanationTableItem.Vr);
                    }

                    // Vrds and Nrck are collected only when the connection model's GetIsDataBp
                    // returns true.
                    if (model.Editor.ConnectionModel.GetIsDataBp() && !explanationTable.Contains(ExplanationTableItem.Vrds))
                    {
                        explanationTable.Add(ExplanationTableItem.Vrds);
                    }

                    if (pres.Any() && !explanationTable.Contains(ExplanationTableItem.Vs))
                    {
                        explanationTable.Add(ExplanationTableItem.Vs);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Br))
                    {
                        explanationTable.Add(ExplanationTableItem.Br);
                    }

                    if (model.Editor.ConnectionModel.GetIsDataBp() && !explanationTable.Contains(ExplanationTableItem.Nrck))
                    {
                        explanationTable.Add(ExplanationTableItem.Nrck);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Utt))
                    {
                        explanationTable.Add(ExplanationTableItem.Utt);
                    }

                    if (model.Editor.IsBoltShearAvailable() && !explanationTable.Contains(ExplanationTableItem.Uts))
                    {
                        explanationTable.Add(ExplanationTableItem.Uts);
                    }

                    // UttsCAN is the opposite case and is added only when GetIsDataBp is false. A
                    // given model therefore gets either UttsCAN or the Bp-specific items, never
                    // both.
                    if (!model.Editor.ConnectionModel.GetIsDataBp() && !explanationTable.Contains(ExplanationTableItem.UttsCAN))
                    {
                        explanationTable.Add(ExplanationTableItem.UttsCAN);
                    }

                    // Vrdcp and Vrdc need both conditions: GetIsDataBp must be true and bolt shear
                    // must be available.
                    if (model.Editor.ConnectionModel.GetIsDataBp() && model.Editor.IsBoltShearAvailable())
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.Vrdcp))
                        {
                            explanationTable.Add(ExplanationTableItem.Vrdcp);
                        }

                        if (!explanationTable.Contains(ExplanationTableItem.Vrdc))
                        {
                            explanationTable.Add(ExplanationTableItem.Vrdc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for the one-page report. The three multi-stage capacity and design check
        /// types get the summary table, and MultiStageDesign also gets the total capacity table.
        /// MultiStageStiffness gets the bending and axial stiffness sections. Any other
        /// AnalysisCheck value appends nothing.
        /// </summary>
        public void CreateOnePageReport(StringBuilder report, ConnItemReportModel model)
        {
            // The editor is cast to IConnectionDataRepository to reach DataWs.HeaderData. The
            // explicit cast is repeated for every comparison and throws InvalidCastException if
            // the editor does not implement that interface.
            if (((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MultiStageCapacity ||
                ((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MultiStageCapacityDesign ||
                ((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MultiStageDesign)
            {
                AddResTableSummary(report, model);

                if (((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MultiStageDesign)
                {
                    AddResTableTotalCapacity(report, model);
                }
            }

            if (((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MultiStageStiffness)
            {
                // Null is passed for the explanation list. In type 1 mode these sections therefore
                // collect no items, and only the type 0 inline legends can appear on the one-page
                // report.
                AddResTableStiffness(report, model, null);
                AddResTableStiffnessAxial(report, model, null);

            }
        }

        /// <summary>
        /// Writes the bending stiffness section: a table of initial values and a table of secant
        /// values over the same rows, an optional legend, and then one diagram image per row with a
        /// caption naming its load case. Nothing is written when model.StiffnesessBending is empty.
        /// </summary>
        private static void AddResTableStiffness(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            var stiffnesses = model.StiffnesessBending;

            if (stiffnesses.Any())
            {
                ResourceManager resourceManager = Resources.ResourceManager;
                var repModel = new
                {
                    title = resourceManager.GetString("StiffnesBending", model.RequiredCulture)
                };

                // This id serves both as the chapter anchor and as the prefix of every diagram
                // file name in this section.
                string idDiagram = "ResTable_StiffnessBending_" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, repModel.title, idDiagram, false, false, model.RequiredCulture));
                // The rows come directly from stiffnesses, and the column definitions decide which
                // values are shown. Alternating row backgrounds are switched on for readability.
                string table = (ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(stiffnesses,
                       GetStiffnessBendingResultsTableColDef(model.RequiredCulture)
                       )
                    { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString());
               
                sb.Append(table);

                // The secant table reuses the same rows with a different column set and gets its
                // own header id.
                string idDiagram2 = "ResTable_SecantStiffnessBending_" + Guid.NewGuid().ToString();
                string title2 = resourceManager.GetString("Sjs", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, title2, idDiagram2, false, false, model.RequiredCulture));
                string table2 = (ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(stiffnesses,
                     GetSecantStiffnessBendingResultsTableColDef(model.RequiredCulture)
                     )
                { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString());
                sb.Append(table2);

                // The legend follows both tables, so one legend covers the symbols of the initial
                // and secant tables together.
                if (model.Setup.Explanation)
                {
                    if (model.Setup.ExplanationTableType == 0)
                    {
                        string headerid = "ChapterHeader" + Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), headerid,
                                false, false, model.RequiredCulture));
                        sb.AppendLine("<table class=\"nogrid\">");
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("M", "j,Rd"), resourceManager.GetString("MjRd", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S", "j,ini"), resourceManager.GetString("Sjini", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S", "j,s"), resourceManager.GetString("Sjs", model.RequiredCulture));
                        // Φ and Φc are passed with an empty subscript, so only the base symbol
                        // carries meaning.
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Φ", ""), resourceManager.GetString("Rotdef", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Φc", ""), resourceManager.GetString("Fic", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S", "j,R"), resourceManager.GetString("Sjr", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S", "j,P"), resourceManager.GetString("Sjp", model.RequiredCulture));
                        sb.AppendLine("</table>");
                    }
                    // The null check lets callers such as CreateOnePageReport skip collection.
                    // Each of the seven stiffness items is added at most once.
                    if (model.Setup.ExplanationTableType == 1 && explanationTable != null)
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.Mjrd))
                        {
                            explanationTable.Add(ExplanationTableItem.Mjrd);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Sjini))
                        {
                            explanationTable.Add(ExplanationTableItem.Sjini);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Sjs))
                        {
                            explanationTable.Add(ExplanationTableItem.Sjs);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Fi))
                        {
                            explanationTable.Add(ExplanationTableItem.Fi);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Sjr))
                        {
                            explanationTable.Add(ExplanationTableItem.Sjr);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Sjp))
                        {
                            explanationTable.Add(ExplanationTableItem.Sjp);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Fic))
                        {
                            explanationTable.Add(ExplanationTableItem.Fic);
                        }
                    }
                }
                // iStiff starts at 1 and makes each PNG name unique within the section. For
                // example, the third row becomes ResTable_StiffnessBending_<guid>3.png.
                int iStiff = 1;
                foreach (var stiff in model.StiffnesessBending)
                {
                    string fn_diagram = Path.Combine(model.OutputDir, idDiagram + iStiff + ".png");
                    // Dispatcher.Invoke runs the delegate on the application's UI thread and
                    // blocks until it finishes. The PNG file is therefore written before the img
                    // tag that refers to it is appended. This requires Application.Current to be
                    // available.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        // Each diagram is rendered at 640 by 480 pixels with the model's
                        // AverageColor and a brush built from the UI background color.
                        GraphExporter.RenderGraphToPng(stiff.TableDiagram, fn_diagram, 640, 480,
                            model.AverageColor, model.RequiredCulture, new SolidColorBrush(UIColors.BgColor));
                    }));
                    // Only the file name goes into src. The image therefore resolves only when the
                    // HTML page sits next to the files in model.OutputDir.
                    sb.Append(string.Format("<img src=\"{0}\" alt=\"\" />\r\n", Path.GetFileName(fn_diagram)));
                    // The caption is the StiffnessDiagram format string filled with the section
                    // title, followed by a comma and the row's load case.
                    sb.AppendFormat("<br /><span>{0}</span> <br/>", string.Format(Resources.StiffnessDiagram, repModel.title) + ", " + stiff.LoadCase);
                    iStiff++;
                }
            }
        }
        /// <summary>
        /// Axial counterpart of the bending section: one table, an optional legend for N_j,Rd, S_t
        /// and δ, and one diagram per row of model.StiffnesessAxial. Empty data writes nothing at
        /// all.
        /// </summary>
        private static void AddResTableStiffnessAxial(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            var stiffnesses = model.StiffnesessAxial;

            if (stiffnesses.Any())
            {
                ResourceManager resourceManager = Resources.ResourceManager;
                var repModel = new
                {
                    title = resourceManager.GetString("StiffnessAxial", model.RequiredCulture)
                };

                string idDiagram = "ResTable_StiffnessAxial_" + Guid.NewGuid().ToString();
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, repModel.title, idDiagram, false, false, model.RequiredCulture));
                // Only one table is produced here, because the axial results have no secant
                // variant.
                string table = (ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(stiffnesses,
                       GetStiffnessAxialResultsTableColDef(model.RequiredCulture)
                       )
                { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString());

                sb.Append(table);

                if (model.Setup.Explanation)
                {
                    if (model.Setup.ExplanationTableType == 0)
                    {
                        string headerid = "ChapterHeader" + Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), headerid,
                                false, false, model.RequiredCulture));
                        sb.AppendLine("<table class=\"nogrid\">");
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "j,Rd"), resourceManager.GetString("NjRd", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("S", "t"), resourceManager.GetString("Sas", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("δ", ""), resourceManager.GetString("Longdef", model.RequiredCulture));
                        sb.AppendLine("</table>");
                    }

                    // Njrd, St and Dx are collected only when a list is supplied and type 1 is
                    // selected.
                    if (model.Setup.ExplanationTableType == 1 && explanationTable != null)
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.Njrd))
                        {
                            explanationTable.Add(ExplanationTableItem.Njrd);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.St))
                        {
                            explanationTable.Add(ExplanationTableItem.St);
                        }
                        if (!explanationTable.Contains(ExplanationTableItem.Dx))
                        {
                            explanationTable.Add(ExplanationTableItem.Dx);
                        }
                    }
                }
                int iStiff = 1;
                foreach (var stiff in model.StiffnesessAxial)
                {
                    // The axial prefix and a new GUID keep these file names apart from the bending
                    // images written to the same directory.
                    string fn_diagram = Path.Combine(model.OutputDir, idDiagram + iStiff + ".png");
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        GraphExporter.RenderGraphToPng(stiff.TableDiagram, fn_diagram, 640, 480,
                            model.AverageColor, model.RequiredCulture, new SolidColorBrush(UIColors.BgColor));
                    }));
                    sb.Append(string.Format("<img src=\"{0}\" alt=\"\" />\r\n", Path.GetFileName(fn_diagram)));
                    sb.AppendFormat("<br /><span>{0}</span> <br/>", string.Format(Resources.StiffnessDiagram, repModel.title) + ", " + stiff.LoadCase);
                    iStiff++;
                }
            }
        }

        /// <summary>
        /// Buckling section, written only for the MultiStageCapacity check type. Unlike the
        /// stiffness sections, its header is appended even when model.Bucklings is empty, and a
        /// bold localized message then replaces the table.
        /// </summary>
        private static void AddResTableBuckling(StringBuilder sb, ConnItemReportModel model)
        {
            if (((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MultiStageCapacity)
            {
                var bucklings = model.Bucklings;

                ResourceManager resourceManager = Resources.ResourceManager;

                string idDiagram = "ResTable_Buckling_" + Guid.NewGuid().ToString();
                string title = resourceManager.GetString("Buckling", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, title, idDiagram, false, false, model.RequiredCulture));
                if (bucklings.Any())
                {
                    string table = (ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(bucklings,
                       GetBucklingResultsTableColDef(model.RequiredCulture)
                       )
                    { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString());
                    sb.Append(table);
                    
                }
                else
                {
                    sb.AppendLine(string.Format("<div><strong>{0}</strong></div>", resourceManager.GetString("BucklingNotCalculated", model.RequiredCulture)));
                }
            }
        }

        /// <summary>
        /// Column definitions for the buckling table: LoadCase, ShapeInx and
        /// BuckligLoadCoefficient, each with a localized header. The load case column goes through
        /// a SpecialCharactersConverter and the coefficient through a CoeffConverter. The ShapeInx
        /// column has no converter.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetBucklingResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager resourceManager = Resources.ResourceManager;
            var converterStr2StrToString = new StraightConverter();
            var converter_num = new SpecialCharactersConverter();
            var converterToCoeff = new CoeffConverter();

            return new List<TableColumnDefinition>() {
                new TableColumnDefinition("LoadCase", resourceManager.GetString("Loads", cultureInfo), converter_num),
                new TableColumnDefinition("ShapeInx", resourceManager.GetString("ShapeCaption", cultureInfo), null),
                new TableColumnDefinition("BuckligLoadCoefficient", resourceManager.GetString("Factor", cultureInfo), converterToCoeff) };
        }
    }
}
