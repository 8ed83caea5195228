/*
 * Writes the preloaded-bolt section of an HTML check report into a StringBuilder and does nothing
 * when the given bolt result list is empty. It first writes a header row of localized titles and
 * subscripted symbols with units. It then writes one table row per bolt result, grouped by plate,
 * with a PNG of the plate's shape in a cell that spans the group's rows. After the table it either
 * writes an explanation table of the symbols, or adds the needed explanation items to the shared
 * explanationTable list, depending on the report setup. Finally it appends detail chapters for
 * every preloaded bolt result or only for the extreme one.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.ReportModels;
using ConModeler.Report.ReportModels;
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using HtmlTableCreator;
using SyneLin.Connections.Model;
using SyneLin.WsBase.Converters;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using ConnReportHelper = ConModeler.Report.HtmlReport.ReportHelpers.ConnectionReportHelper;

namespace ConModeler.Report.HtmlReport.Canada
{
    partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
    {
        #region prepare result tables
        /// <summary>
        /// The boltResults count only decides whether anything is written; the table rows come from
        /// model.GetGroupedBoltResults. The explanationTable argument is modified in place in
        /// OnlyUsedFormulas mode, so the caller must pass a mutable list.
        /// </summary>
        static void AddResTableBoltsPre(IList<BoltCheckResData> boltResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            IList<BoltCheckResData> boltResults2 = boltResults;
            if (boltResults2.Count > 0)
            {
                List<BoltCheckResData> boltResults3 = new List<BoltCheckResData>();
                foreach (BoltCheckResData row in boltResults2)
                {
                    BoltCheckResData row2 = row;
                    if (boltResults3.Count == 0)
                    {
                        boltResults3.Add(row2);
                    }
                    else if (!boltResults3.Any((BoltCheckResData r) => r.LoadCase == row2.LoadCase && r.LoadCombination == row2.LoadCombination && r.LoadType == row2.LoadType))
                    {
                        boltResults3.Add(row2);
                    }
                }
                // Every localized text below is looked up in this resource manager with
                // model.RequiredCulture, so headers, explanations and chapter titles follow the
                // report culture.
                ResourceManager rm = Resources.ResourceManager;
                ForceConverter fc = new ForceConverter();

                // Converting 1.0 with the "signOnly" parameter yields the text placed in brackets
                // under each force column header (Tf, Vf, Tr, Vs).
                string strUn = (string)fc.Convert(1.0, typeof(string), "signOnly", null);
                BooleanToOkNotOKStringConverter toOK = new BooleanToOkNotOKStringConverter();
                CheckStatusConverter csCv = new CheckStatusConverter();
                CheckValueConverter cvc = new CheckValueConverter();
                // The cast to StraightConverter picks that type's Convert; the result is the
                // bracketed label under the three utilization headers, and the row cells use the
                // same cast so headers and values are formatted the same way.
                string strUt = (string)((StraightConverter)cvc).Convert(1.0, typeof(string), "signOnly", null);
                SpecialCharactersConverter scc = new SpecialCharactersConverter();

                model.Editor.GetDetailing();

                // The header order must match the cell order built for each row below: eleven
                // fixed columns, then an optional Detailing column, then Status last, which fits
                // the capacity of 14.
                var headers = new List<string>(14)
                {
                    rm.GetString("Shape", model.RequiredCulture),
                    rm.GetString("Name", model.RequiredCulture),
                    rm.GetString("BoltAssembly", model.RequiredCulture),
                    rm.GetString("Loads", model.RequiredCulture),
                    $"{ProtocolHelpersCs.WriteSubscriptValue("T", "f")} <br/>[{strUn}]",
                    $"{ProtocolHelpersCs.WriteSubscriptValue("V", "f")} <br/>[{strUn}]",
                    $"{ProtocolHelpersCs.WriteSubscriptValue("T", "r")} <br/>[{strUn}]",
                    $"{ProtocolHelpersCs.WriteSubscriptValue("V", "s")} <br/>[{strUn}]",
                    $"{ProtocolHelpersCs.WriteSubscriptValue("Ut", "t")} <br/>[{strUt}]",
                    $"{ProtocolHelpersCs.WriteSubscriptValue("Ut", "s")} <br/>[{strUt}]",
                    $"{ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts")} <br/>[{strUt}]",
                };

                // The same GetDetailing condition is tested again for every row, so the header and
                // the row cells keep the same column count.
                if (model.Editor.GetDetailing())
                {
                    headers.Add(rm.GetString("Detailing", model.RequiredCulture));
                }

                headers.Add(rm.GetString("Status", model.RequiredCulture));

                // Writes the section heading and header row; the table it opens stays open through
                // the row loop and is closed by the "</table>" line after it.
                ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, rm.GetString("PreBolts", model.RequiredCulture), model.RequiredCulture, headers.ToArray());

                // Each dictionary key is used as an index into AllPlates, so every group of
                // results belongs to one plate and gets one picture.
                model.GetGroupedBoltResults(out IDictionary<int, IList<BoltCheckResData>> groupedPre, out IList<BoltCheckResData> firstPre, ConnOutputType.Fasteners);

                // resultId counts plate groups from 1 and becomes part of each image file name.
                uint resultId = 1;
                foreach (KeyValuePair<int, IList<BoltCheckResData>> group in groupedPre)
                {
                    IPlate plate = model.Editor.ConnectionModel.AllPlates[group.Key];

                    // A new Guid's hash, cast to uint so a negative hash becomes a large positive
                    // number, varies the file name between runs. The two numbers are joined as
                    // digits, for example groupNumber 4000000000 and resultId 2 give
                    // "picPlateBLT40000000002.png".
                    uint groupNumber = (uint)Guid.NewGuid().GetHashCode();
                    var scene = new CI.SceneDrw2D.Scene2D();
                    // Draws the plate outline into the empty scene, which is then rendered to the
                    // PNG below.
                    ConnItemReportModel.DrawPlateShape(scene, plate, model.Editor.ConnectionModel, false, model.Editor.Owner.UnitsProvider, true, false, true);
                    string fileName = Path.Combine(model.OutputDir, "picPlateBLT" + groupNumber + resultId + ".png");
                    double imageSize = 100;
                    int minHeight = 20;
                    // The image is written as a 100 by 100 file in model.OutputDir before the img
                    // tag that points at it is emitted.
                    ConnReportHelper.CreatePNGFileFromScene2D(scene, imageSize, imageSize, fileName);
                    // The src attribute is the full path built by Path.Combine, not a relative
                    // name, so the HTML points at the file in the output directory.
                    string strPicture =
                        $"<img src=\"{fileName}\" alt=\"\" />\r\n";


                    // isFirst picks the row that carries the picture cell, and i counts rows
                    // within the current plate group starting at 1.
                    bool isFirst = true;
                    int i = 1;
                    int cnt = group.Value.Count;
                    foreach (var row in group.Value)
                    {
                        // The first ten rows of a group (i from 1 to 10) get page-break-after:
                        // avoid so the start of a group stays on the same page. Every row's
                        // min-height is (imageSize + minHeight) / cnt, cast to int, so the rows
                        // together roughly cover the spanned image: three rows give 120 / 3 = 40
                        // px, seven rows give 17.14, truncated to 17 px. cnt cannot be zero here
                        // because the loop only runs for groups that have rows.
                        string attr = i < 11 ? $"style=\" page-break-after: avoid; min-height: {(int)((imageSize + minHeight) / cnt)}px\" " : $"style=\"min-height: {(int)((imageSize + minHeight) / cnt)}px\" ";
                        if (isFirst)
                        {
                            // Only the first row of a group has the picture cell, and its rowspan
                            // equals the group's row count so it covers all of them. The shear
                            // cell takes the largest value in BoltShearForces, which must not be
                            // empty because LINQ Max throws on an empty sequence of plain numbers.
                            var columns = new List<Tuple<string, string>>(14)
                            {
                                new Tuple<string, string>(strPicture, "rowspan=\"" + group.Value.Count + "\""),
                                new Tuple<string, string>((string)scc.Convert(row.Name, typeof(string), null, model.RequiredCulture), string.Empty),
                                new Tuple<string, string>((string)scc.Convert(row.BoltAssemblyName, typeof(string), null, model.RequiredCulture), string.Empty),
                                new Tuple<string, string>((string)scc.Convert(row.LoadCase, typeof(string), null, model.RequiredCulture), string.Empty),
                                new Tuple<string, string>((string)fc.Convert(row.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)fc.Convert(row.BoltShearForces.Max(), typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)fc.Convert(row.BoltTensionResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)fc.Convert(row.BoltShearResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)((StraightConverter)cvc).Convert(row.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)((StraightConverter)cvc).Convert(row.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)((StraightConverter)cvc).Convert(row.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                            };

                            // Detailing is shown as an OK or not-OK text, and only when the header
                            // also has the Detailing column.
                            if (model.Editor.GetDetailing())
                                columns.Add(new Tuple<string, string>((string)toOK.Convert(row.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));

                            // Status stays the last cell, matching the header that is always added
                            // last.
                            columns.Add(new Tuple<string, string>((string)csCv.Convert(row.CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));

                            // The row's style attribute from attr goes on the whole line, while
                            // each cell keeps its own attribute, such as right alignment for the
                            // numbers.
                            ConnReportHelper.AppendTableLineWithAttributes(sb, columns.ToArray(), attr);
                            isFirst = false;
                        }
                        else
                        {
                            // Later rows in a group leave out the picture cell because the first
                            // row's rowspan already covers that column. Apart from that, the order
                            // must stay the same as in the first-row list.
                            var columns = new List<Tuple<string, string>>(14)
                            {
                                new Tuple<string, string>((string)scc.Convert(row.Name, typeof(string), null, model.RequiredCulture), string.Empty),
                                new Tuple<string, string>((string)scc.Convert(row.BoltAssemblyName, typeof(string), null, model.RequiredCulture), string.Empty),
                                new Tuple<string, string>((string)scc.Convert(row.LoadCase, typeof(string), null, model.RequiredCulture), string.Empty),
                                new Tuple<string, string>((string)fc.Convert(row.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)fc.Convert(row.BoltShearForces.Max(), typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)fc.Convert(row.BoltTensionResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)fc.Convert(row.BoltShearResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)((StraightConverter)cvc).Convert(row.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)((StraightConverter)cvc).Convert(row.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "),
                                new Tuple<string, string>((string)((StraightConverter)cvc).Convert(row.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" ")
                            };

                            if (model.Editor.GetDetailing())
                                columns.Add(new Tuple<string, string>((string)toOK.Convert(row.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));

                            columns.Add(new Tuple<string, string>((string)csCv.Convert(row.CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));

                            ConnReportHelper.AppendTableLineWithAttributes(sb, columns.ToArray(), attr);
                        }

                        i++;
                    }

                    resultId++;
                }

                // Closes the results table opened with the header row, after all plate groups have
                // been written.
                sb.AppendLine("</table>");

                // Nothing about explanations is written or recorded unless model.Setup.Explanation
                // is set.
                if (model.Setup.Explanation)
                {
                    // In this mode the explanation table is written here under a level-4 chapter
                    // heading; the chapter id gets a new Guid so that several headings in one
                    // report have different ids. The Vf, Uts and Utts rows appear only when
                    // IsBoltShearAvailable returns true.
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.InluduedFormulas)
                    {
                        string chapterId = "ChapterHeader" + Guid.NewGuid();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, rm.GetString("Explanation", model.RequiredCulture), chapterId, false, false, model.RequiredCulture));
                        sb.AppendLine("<table class=\"nogrid\">");

                        ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("T", "f"), rm.GetString("CISC_BoltTensionForce", model.RequiredCulture) });
                        if (model.Editor.IsBoltShearAvailable())
                            ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("V", "f"), rm.GetString("BoltShearForce", model.RequiredCulture) });
                        ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("T", "r"), rm.GetString("BoltTensionResistanceTr", model.RequiredCulture) });
                        ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("V", "s"), rm.GetString("SlipResistanceVs", model.RequiredCulture) });
                        ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), rm.GetString("UtilizationTens", model.RequiredCulture) });
                        if (model.Editor.IsBoltShearAvailable())
                        {
                            ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), rm.GetString("UtilizationShear", model.RequiredCulture) });
                            ConnReportHelper.AppendTableLine(sb, new object[] { ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), rm.GetString("UtilizationTensShearUTTS", model.RequiredCulture) });
                        }

                        sb.AppendLine("</table>");
                    }

                    // In this mode nothing is written here. Items are added to the shared list,
                    // and each Contains check keeps an item from being added twice when other
                    // result tables add the same symbols.
                    if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.OnlyUsedFormulas)
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.Tf))
                            explanationTable.Add(ExplanationTableItem.Tf);
                        if (!explanationTable.Contains(ExplanationTableItem.Tr))
                            explanationTable.Add(ExplanationTableItem.Tr);
                        if (model.Editor.IsBoltShearAvailable() && !explanationTable.Contains(ExplanationTableItem.V))
                            explanationTable.Add(ExplanationTableItem.V);
                        if (!explanationTable.Contains(ExplanationTableItem.Vr))
                            explanationTable.Add(ExplanationTableItem.Vr);
                        // Vrds and Nrck are added only when GetIsDataBp returns true, while
                        // UttsCAN is added only when it returns false, so at most one of those two
                        // kinds is added.
                        if (ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && !explanationTable.Contains(ExplanationTableItem.Vrds))
                            explanationTable.Add(ExplanationTableItem.Vrds);
                        if (!explanationTable.Contains(ExplanationTableItem.Vs))
                            explanationTable.Add(ExplanationTableItem.Vs);
                        if (!explanationTable.Contains(ExplanationTableItem.Br))
                            explanationTable.Add(ExplanationTableItem.Br);
                        if (ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && !explanationTable.Contains(ExplanationTableItem.Nrck))
                            explanationTable.Add(ExplanationTableItem.Nrck);
                        if (!explanationTable.Contains(ExplanationTableItem.Utt))
                            explanationTable.Add(ExplanationTableItem.Utt);
                        if (model.Editor.IsBoltShearAvailable() && !explanationTable.Contains(ExplanationTableItem.Uts))
                            explanationTable.Add(ExplanationTableItem.Uts);
                        if (!ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && !explanationTable.Contains(ExplanationTableItem.UttsCAN))
                            explanationTable.Add(ExplanationTableItem.UttsCAN);

                        // Vrdcp and Vrdc are needed only when both conditions hold: GetIsDataBp is
                        // true and bolt shear is available.
                        if (ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && model.Editor.IsBoltShearAvailable())
                        {
                            if (!explanationTable.Contains(ExplanationTableItem.Vrdcp))
                                explanationTable.Add(ExplanationTableItem.Vrdcp);
                            if (!explanationTable.Contains(ExplanationTableItem.Vrdc))
                                explanationTable.Add(ExplanationTableItem.Vrdc);
                        }
                    }
                }

                // Detail chapters are written only for these two formula settings; any other value
                // ends the method after the explanation step.
                if (model.Setup.Formulas == ReportSetupData.eFormulas.TheWorstResultsOnly || model.Setup.Formulas == ReportSetupData.eFormulas.AllResults)
                {
                    // By default every preloaded bolt result in the model gets a detail chapter.
                    IList<BoltCheckResData> results = model.BoltResultsPre;

                    if (model.Setup.Formulas == ReportSetupData.eFormulas.TheWorstResultsOnly)
                    {
                        // For worst results only, the list is replaced by a single entry holding
                        // model.ExtremePreBoltResult, so exactly one detail chapter is written.
                        results = new List<BoltCheckResData>() { model.ExtremePreBoltResult };
                    }

                    foreach (BoltCheckResData boltRes in results)
                    {
                        // The Guid hash makes the chapter id different for each bolt, so bolts
                        // with the same name still get different ids.
                        string chapterIdBLT = "ResTable_BoltsDetail_" + Guid.NewGuid().GetHashCode();
                        // The bolt name is put into the localized "DetailResultFor" format string
                        // to form the chapter title.
                        string chapterTitleBLT = string.Format(rm.GetString("DetailResultFor", model.RequiredCulture), boltRes.Name);
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, chapterTitleBLT, chapterIdBLT, false, false, model.RequiredCulture));
                        // The bolt's detailed calculation HTML follows straight after its chapter
                        // heading.
                        sb.Append(DetailViewFactoryCAN.ResultDetails(boltRes));
                    }
                }
            }
        }
        #endregion
    }
}
