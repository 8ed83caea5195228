/*
 * Builds the HTML anchor section of a check report: a results table grouped by plate with one
 * drawing per plate, then ungrouped rows, a design-data table, explanation entries and, if asked,
 * detailed results per anchor. AddResTableAnchors decides the optional columns once, from the
 * model and the results. It then builds every row under the same conditions, so that the cells
 * line up with the header. Plate drawings are written as PNG files into model.OutputDir and
 * referenced by their full path. The explanation list passed in is shared with the caller and is
 * only extended, without duplicates. GetAnchorDesignTableColDef supplies the columns of the
 * design-data table.
 */
namespace ConModeler.Report.HtmlReport.Canada
{
    using ConModeler.ConnectionPlugIn;
    using ConModeler.ConnectionPlugIn.Service.Tools;
    using ConModeler.Properties;
    using GALVENO;
    using CI.Common.UnitConverters;
    using GALVENO.UI.Common.Converters;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using SyneLin.WsBase.Converters;
    using PrideZa.ConnectionBasicTypes;
    using PrideZa.ConnectionBasicTypes.Data;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using SyneLin.Connections;
    using SyneLin.Connections.Model;
    using CI.SceneDrw2D;

    internal partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
    {
        /// <summary>
        /// Appends the whole anchor section to sb in a fixed order: results table, design data,
        /// explanation, then detailed results. boltResults must not be null, because its Count is
        /// read first. The column flags are computed once here, and the row builders below re-check
        /// the same conditions.
        /// </summary>
        private static void AddResTableAnchors(IList<BoltCheckResData> boltResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // An empty result list writes nothing at all: no table, no design data, no explanation
            // entries and no detailed results.
            if (boltResults.Count <= 0)
            {
                return;
            }
            // Keeps only the first row for each bolt assembly, so each assembly appears
            // once in the design-data table.
            List<BoltCheckResData> data = new List<BoltCheckResData>();
            // Names are compared with ==, which is an ordinal string comparison, and each row
            // scans the rows already kept. For example, rows named A, A and B keep the first A row
            // and the B row, so data.Count is 2.
            foreach (BoltCheckResData row in boltResults)
            {
                if (data.Count == 0)
                {
                    data.Add(row);
                }
                else if (!data.Any((BoltCheckResData bolt) => bolt.BoltAssemblyName == row.BoltAssemblyName))
                {
                    data.Add(row);
                }
            }

            var resManager = Resources.ResourceManager;
            ForceConverter forceConverter = new ForceConverter();
            // The string returned for the value 1 with the "signOnly" parameter is placed in
            // brackets under each force header.
            string formatRF = (string)forceConverter.Convert(1d, typeof(string), "signOnly", null);
            BooleanToOkNotOKStringConverter detOKConv = new BooleanToOkNotOKStringConverter();
            CheckStatusConverter chkStatusConv = new CheckStatusConverter();
            StraightConverter chkConv = new CheckValueConverter();
            // The same kind of string, this time from the check value converter, is placed under
            // each utilization header.
            string formatUR = (string)chkConv.Convert(1d, typeof(string), "signOnly", null);
            SpecialCharactersConverter specChConv = new SpecialCharactersConverter();

            // isDataBp gates the tension cone breakout column here and the shear resistance column
            // in GetAnchorDesignTableColDef.
            bool isDataBp = ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel);
            // shearAvaible controls the shear force column and both shear utilization columns, in
            // the header and in every kind of row, so the counts stay equal.
            bool shearAvaible = model.Editor.IsBoltShearAvailable();
            model.Editor.GetDetailing();
            // The grade column is shown only when more than one bolt assembly remains after
            // de-duplication.
            bool showBoltAssemblyNameColumn = data.Count > 1;
            // The order of the headers added here must match the order of the cells in the
            // first-row, next-row and ungrouped-row builders below. A column added or removed here
            // needs the same condition in each builder, or the cells shift under the wrong
            // headers. The capacity of 14 is only an initial size.
            var columnList = new List<string>(14);
            columnList.Add(resManager.GetString("Shape", model.RequiredCulture));
            columnList.Add(resManager.GetString("Name", model.RequiredCulture));
            if (showBoltAssemblyNameColumn)
            {
                columnList.Add(resManager.GetString("GradeCaption", model.RequiredCulture));
            }

            columnList.Add(resManager.GetString("Loads", model.RequiredCulture));
            columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("N", "f")} <br/>[{formatRF}]"); //f
            if (shearAvaible)
            {
                columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("V", "f")} <br/>[{formatRF}]");         //f
            }

            // cbr
            if (isDataBp && AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
            {
                // The column appears only when isDataBp holds and the analysis setup asks for the
                // tension cone breakout check. Each row builder re-evaluates this exact compound
                // condition.
                columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("N", "cbr")} <br/>[{formatRF}]");
            }

            /// CPR/SBR
            bool arePullOutForcesEnabled = boltResults.Any(bolt => !bolt.ConcretePullOutResistance.IsZero(1e-09));
            if (arePullOutForcesEnabled)
            {
                columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("N", "cpr")} <br/>[{formatRF}]");
                columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("N", "sbr")} <br/>[{formatRF}]");
            }
            // The shear breakout and pry-out columns are always present, whether or not shear is
            // available.
            columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("V", "cbr")} <br/>[{formatRF}]");
            columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("V", "cpr")} <br/>[{formatRF}]");
            columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("Ut", "t")} <br/>[{formatUR}]"); //Ut  

            // UtS
            if (shearAvaible)
            {
                columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("Ut", "s")} <br/>[{formatUR}]");    //Ut,s
                columnList.Add($"{ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts")} <br/>[{formatUR}]");    //Ut,ts
            }

            // GetDetailing is called again for each row below, so its answer must stay the same
            // for the whole method, or the row widths differ from the header.
            if (model.Editor.GetDetailing())
            {
                columnList.Add(resManager.GetString("Detailing", model.RequiredCulture));
            }
            columnList.Add(resManager.GetString("Status", model.RequiredCulture));

            // The header is written at level 3 under the anchors caption. The table it opens is
            // closed by the literal </table> appended after the ungrouped rows.
            ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, resManager.GetString("AnchorsCaption", model.RequiredCulture), model.RequiredCulture, columnList.ToArray());

            // The grouped results are keyed by a value that indexes AllPlates below. The rest rows
            // are written afterwards, without a picture.
            model.GetGroupedBoltResults(out var groupedResults, out var rest, ConnOutputType.CheckData);
            uint picIndexBLT = 1;
            foreach (var boltsPerPlate in groupedResults)
            {
                IPlate plate = model.Editor.ConnectionModel.AllPlates[boltsPerPlate.Key];
                // A random GUID hash cast to uint, joined with the plate counter with no
                // separator, names the file. For example, hash 3456789012 and counter 1 give
                // picPlateBLT34567890121.png.
                uint guidTmp = (uint)Guid.NewGuid().GetHashCode();
                Scene2D scene = new Scene2D();
                // The plate is drawn into a fresh scene for each group, so one plate's drawing
                // never carries into the next.
                ConnItemReportModel.DrawPlateShape(scene, plate, model.Editor.ConnectionModel, false, model.Editor.Owner.UnitsProvider, true, false, true);
                string picBLT = Path.Combine(model.OutputDir, "picPlateBLT" + guidTmp + picIndexBLT + ".png");

                // By default the picture is 100 by 100, and rows up to index 10 stay on the same
                // page as the picture.
                double prefferedWidth = 100;
                double prefferedHeight = 100;
                int maxHeightGroupIndex = 11;
                // A tall plate with many anchors gets a taller picture and a wider no-break range.
                // For example, bounds 50 wide and 200 tall give a ratio of 4, and with 12 rows the
                // height becomes 300 and the limit 25. With 10 rows, the default size stays. A
                // zero width makes the ratio infinity (true), or NaN (false) when the height is
                // zero too.
                if ((scene.Bounds.Height / scene.Bounds.Width > 3) && (boltsPerPlate.Value.Count >= maxHeightGroupIndex))
                {
                    prefferedHeight = 300;
                    maxHeightGroupIndex = 25;
                }

                // The extra 20 pixels are added to the picture height before it is shared among
                // the rows of the group.
                int additionalHeight = 20;
                ConnReportHelper.CreatePNGFileFromScene2D(scene, prefferedWidth, prefferedHeight, picBLT);

                // The src attribute holds the full file path as written, with OutputDir included.
                string imgTag = $"<img src=\"{picBLT}\" alt=\"\" />\r\n";
                bool firstRow = true;
                int currentGroupIndex = 1;
                int groupItemsCnt = boltsPerPlate.Value.Count;
                foreach (BoltCheckResData row in boltsPerPlate.Value)
                {
                    // Rows whose index is below maxHeightGroupIndex get page-break-after: avoid,
                    // which keeps them together with the picture. The min-height is (height + 20)
                    // divided by the row count, truncated to int. For example, 100 high with 4
                    // rows gives 120/4 = 30px, and 300 high with 12 rows gives 320/12 = 26.67,
                    // truncated to 26px.
                    string styleColAttr = currentGroupIndex < maxHeightGroupIndex ? $"style=\" page-break-after: avoid; min-height: {(int)((prefferedHeight + additionalHeight) / groupItemsCnt)}px\" " : $"style=\"min-height: {(int)((prefferedHeight + additionalHeight) / groupItemsCnt)}px\" ";
                    // Only the first row of a plate carries the picture cell. Its rowspan equals
                    // the group size, so the later rows leave that column out.
                    if (firstRow)
                    {
                        var rowListFirstTmp = new List<Tuple<string, string>>(14);

                        // img
                        rowListFirstTmp.Add(new Tuple<string, string>(imgTag, "rowspan=\"" + boltsPerPlate.Value.Count + "\""));
                        // In each tuple, the first item is the cell content and the second is the
                        // attribute text for the cell. It is empty for text cells and
                        // class="right" for numbers.
                        rowListFirstTmp.Add(new Tuple<string, string>((string)specChConv.Convert(row.Name, typeof(string), null, model.RequiredCulture), string.Empty)); // name of grid
                        if (showBoltAssemblyNameColumn)
                        {
                            rowListFirstTmp.Add(new Tuple<string, string>((string)specChConv.Convert(row.BoltAssemblyName, typeof(string), null, model.RequiredCulture), string.Empty));
                        }

                        rowListFirstTmp.Add(new Tuple<string, string>((string)specChConv.Convert(row.LoadCase, typeof(string), null, model.RequiredCulture), string.Empty));
                        rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //f
                        // Only the first shear force of the list is reported, and the cell is
                        // left empty when the list is null or empty.
                        if (shearAvaible && row.BoltShearForces != null && row.BoltShearForces.Any())
                        {
                            // When shear is available but there are no shear forces, the branch
                            // below still adds an empty cell, so the row keeps its width.
                            rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.BoltShearForces.FirstOrDefault(), typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //f
                        }
                        else if (shearAvaible)
                        {
                            rowListFirstTmp.Add(new Tuple<string, string>(string.Empty, "class=\"right\" "));
                        }

                        // cbr
                        if (isDataBp && AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
                        {
                            rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConeBreakoutResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                        }

                        /// CPR/SBR
                        if (arePullOutForcesEnabled)
                        {
                            rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcretePullOutResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));  //cpr
                            rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcreteEdgeFailureResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //sbr
                        }
                        rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcreteShearBreakOutResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" ")); //cbr
                        rowListFirstTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcretePryOutfailureResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" ")); //cpr
                        rowListFirstTmp.Add(new Tuple<string, string>((string)chkConv.Convert(row.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" ")); // Ut
                        if (shearAvaible)
                        {
                            rowListFirstTmp.Add(new Tuple<string, string>((string)chkConv.Convert(row.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                            rowListFirstTmp.Add(new Tuple<string, string>((string)chkConv.Convert(row.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                        }

                        if (model.Editor.GetDetailing())
                        {
                            rowListFirstTmp.Add(new Tuple<string, string>((string)detOKConv.Convert(row.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                        }

                        rowListFirstTmp.Add(new Tuple<string, string>((string)chkStatusConv.Convert(row.CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));
                        // The same style attribute is applied to the row, so the min-height and
                        // page-break rule of this row take effect.
                        ConnReportHelper.AppendTableLineWithAttributes(sb, rowListFirstTmp.ToArray(), styleColAttr);
                        firstRow = false;
                    }
                    else
                    {
                        // Builds the same cells as the first row, apart from the picture. Changes
                        // to either branch must be made in both.
                        var rowListNextTmp = new List<Tuple<string, string>>(14);
                        rowListNextTmp.Add(new Tuple<string, string>((string)specChConv.Convert(row.Name, typeof(string), null, model.RequiredCulture), string.Empty)); // name of grid
                        if (showBoltAssemblyNameColumn)
                        {
                            rowListNextTmp.Add(new Tuple<string, string>((string)specChConv.Convert(row.BoltAssemblyName, typeof(string), null, model.RequiredCulture), string.Empty));
                        }

                        rowListNextTmp.Add(new Tuple<string, string>((string)specChConv.Convert(row.LoadCase, typeof(string), null, model.RequiredCulture), string.Empty));
                        rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //f
                        if (shearAvaible && row.BoltShearForces != null && row.BoltShearForces.Any())
                        {
                            rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.BoltShearForces.FirstOrDefault(), typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //f
                        }
                        else if (shearAvaible)
                        {
                            rowListNextTmp.Add(new Tuple<string, string>(string.Empty, "class=\"right\" "));
                        }

                        // cbr
                        if (isDataBp && AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
                        {
                            rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConeBreakoutResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                        }

                        /// CPR/SBR
                        if (arePullOutForcesEnabled)
                        {
                            rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcretePullOutResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //cpr
                            rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcreteEdgeFailureResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //sbr
                        }
                        rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcreteShearBreakOutResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //cbr
                        rowListNextTmp.Add(new Tuple<string, string>((string)forceConverter.Convert(row.ConcretePryOutfailureResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   //cpr
                        rowListNextTmp.Add(new Tuple<string, string>((string)chkConv.Convert(row.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "));   // Ut
                        if (shearAvaible)
                        {
                            rowListNextTmp.Add(new Tuple<string, string>((string)chkConv.Convert(row.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                            rowListNextTmp.Add(new Tuple<string, string>((string)chkConv.Convert(row.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                        }

                        if (model.Editor.GetDetailing())
                        {
                            rowListNextTmp.Add(new Tuple<string, string>((string)detOKConv.Convert(row.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
                        }

                        rowListNextTmp.Add(new Tuple<string, string>((string)chkStatusConv.Convert(row.CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));
                        ConnReportHelper.AppendTableLineWithAttributes(sb, rowListNextTmp.ToArray(), styleColAttr);
                    }

                    // The index starts at 1 and counts rows within the current plate only. It is
                    // compared with maxHeightGroupIndex for the next row's style.
                    currentGroupIndex++;
                }

                // The counter moves on per plate. Together with a new hash, it gives each plate
                // its own image file.
                picIndexBLT++;
            }

            // Ungrouped rows get neither a picture nor a style, and their converter results are
            // passed on as objects to AppendTableLine2.
            foreach (BoltCheckResData row in rest)
            {
                var rowList = new List<object>(14);
                rowList.Add(specChConv.Convert(row.Name, typeof(string), null, model.RequiredCulture));
                if (showBoltAssemblyNameColumn)
                {
                    rowList.Add(specChConv.Convert(row.BoltAssemblyName, typeof(string), null, model.RequiredCulture));
                }

                rowList.Add(specChConv.Convert(((BaseCheckResData)row).LoadCase, typeof(string), null, model.RequiredCulture));
                rowList.Add(forceConverter.Convert(row.BoltTensionForce, typeof(string), null, model.RequiredCulture)); //f
                // This applies the same rule as the grouped rows: the first shear force is used,
                // or an empty cell when shear is available but there are no forces.
                if (shearAvaible && row.BoltShearForces != null && row.BoltShearForces.Any())
                {
                    rowList.Add(forceConverter.Convert(row.BoltShearForces.FirstOrDefault(), typeof(string), null, model.RequiredCulture));   //f
                }
                else if (shearAvaible)
                {
                    rowList.Add(string.Empty);
                }

                // cbr
                if (isDataBp && AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
                {
                    rowList.Add(forceConverter.Convert(row.ConeBreakoutResistance, typeof(string), null, model.RequiredCulture));
                }

                /// CPR/SBR
                if (arePullOutForcesEnabled)
                {
                    rowList.Add(forceConverter.Convert(row.ConcretePullOutResistance, typeof(string), null, model.RequiredCulture));
                    rowList.Add(forceConverter.Convert(row.ConcreteEdgeFailureResistance, typeof(string), null, model.RequiredCulture));
                }

                rowList.Add(forceConverter.Convert(row.ConcreteShearBreakOutResistance, typeof(string), null, model.RequiredCulture));
                rowList.Add(forceConverter.Convert(row.ConcretePryOutfailureResistance, typeof(string), null, model.RequiredCulture));
                rowList.Add(chkConv.Convert(row.UnityCheckTension, typeof(string), null, model.RequiredCulture));
                if (shearAvaible)
                {
                    rowList.Add(chkConv.Convert(row.UnityCheckShear, typeof(string), null, model.RequiredCulture));
                    rowList.Add(chkConv.Convert(row.InteractionTensionShear, typeof(string), null, model.RequiredCulture));
                }

                if (model.Editor.GetDetailing())
                {
                    rowList.Add(detOKConv.Convert(row.Detailing, typeof(string), null, model.RequiredCulture));
                }

                rowList.Add(chkStatusConv.Convert(row.CheckStatus, typeof(string), null, model.RequiredCulture));
                ConnReportHelper.AppendTableLine2(sb, rowList.ToArray());
            }
            // Closes the table that the header line opened, after both grouped and ungrouped rows.
            sb.AppendLine("</table>");

            // Design Data
            string chapterHeaderIdDesignData = "ResTable_BoltsDesign_" + Guid.NewGuid();
            string chapterHeaderTextDesignData = resManager.GetString("DesignData", model.RequiredCulture);
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, chapterHeaderTextDesignData, chapterHeaderIdDesignData, false, false, model.RequiredCulture));
            // The design data uses the de-duplicated list, so it shows one row per bolt
            // assembly. It does not show every anchor.
            string html1 = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(data, GetAnchorDesignTableColDef(model.RequiredCulture, model)) { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString();
            sb.Append(html1);

            // Explanation table
            if (model.Setup.Explanation)
            {
                // Explanation
                if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.Closed)
                {
                    // The closed type writes a fixed symbol-and-text table straight into sb. It
                    // does not use explanationTable.
                    string chapterHeaderIdExpTable = "ChapterHeader" + Guid.NewGuid();
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resManager.GetString("Explanation", model.RequiredCulture), chapterHeaderIdExpTable, false, false, model.RequiredCulture));
                    sb.AppendLine("<table class=\"nogrid\">");
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "f"), resManager.GetString("CISC_BoltTensionForce", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "f"), resManager.GetString("BoltShearForce", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "sar"), resManager.GetString("CISC_AnchorTensionRes", model.RequiredCulture));
                    // The N cbr line shows its description when the setup applies the cone
                    // breakout check, and a warning text otherwise. This depends only on the
                    // setup, not on isDataBp.
                    if (AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "cbr"), resManager.GetString("CISC_AnchorTensionBreakoutRes", model.RequiredCulture));
                    }
                    else
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "cbr"), resManager.GetString("ConeBreakoutResistanceWarning", model.RequiredCulture));
                    }

                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "cpr"), resManager.GetString("CISC_AnchorPulloutRes", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("N", "sbr"), resManager.GetString("CISC_AnchorSidefaceBlowoutRes", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "sar"), resManager.GetString("CISC_AnchorShearRes", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "cbr"), resManager.GetString("CISC_AnchorShearBreakoutRes", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "cpr"), resManager.GetString("CISC_AnchorPryoutRes", model.RequiredCulture));
                    ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), resManager.GetString("UtilizationTens", model.RequiredCulture));
                    // The two shear utilization lines follow the same availability test that
                    // controls their columns in the results table.
                    if (model.Editor.IsBoltShearAvailable())
                    {
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), resManager.GetString("UtilizationShear", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), resManager.GetString("CISC_UtilizationTensShear", model.RequiredCulture));
                    }

                    sb.AppendLine("</table>");
                }
                else if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.Detailed)
                {
                    // The detailed type writes nothing here. It adds items to the shared list, and
                    // the caller renders them later. Each add is guarded by Contains, so items
                    // added by other sections or by earlier calls are never added twice.
                    if (!explanationTable.Contains(ExplanationTableItem.Nf))
                    {
                        explanationTable.Add(ExplanationTableItem.Nf);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Vf))
                    {
                        explanationTable.Add(ExplanationTableItem.Vf);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Nsar))
                    {
                        explanationTable.Add(ExplanationTableItem.Nsar);
                    }

                    // Ncbr is added only when the cone breakout check applies, and no warning item
                    // takes its place otherwise.
                    if (AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType) && !explanationTable.Contains(ExplanationTableItem.Ncbr))
                    {
                        explanationTable.Add(ExplanationTableItem.Ncbr);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Ncpr))
                    {
                        explanationTable.Add(ExplanationTableItem.Ncpr);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Nsbr))
                    {
                        explanationTable.Add(ExplanationTableItem.Nsbr);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Vsar))
                    {
                        explanationTable.Add(ExplanationTableItem.Vsar);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Vcbr))
                    {
                        explanationTable.Add(ExplanationTableItem.Vcbr);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Vcpr))
                    {
                        explanationTable.Add(ExplanationTableItem.Vcpr);
                    }

                    if (!explanationTable.Contains(ExplanationTableItem.Utt))
                    {
                        explanationTable.Add(ExplanationTableItem.Utt);
                    }

                    // The shear items are added only when shear is available, matching the closed
                    // table.
                    if (model.Editor.IsBoltShearAvailable())
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.Uts))
                        {
                            explanationTable.Add(ExplanationTableItem.Uts);
                        }

                        if (!explanationTable.Contains(ExplanationTableItem.UttsCAN))
                        {
                            explanationTable.Add(ExplanationTableItem.UttsCAN);
                        }
                    }
                }
            }

            // Detailed Design
            if (model.Setup.Formulas == ReportSetupData.eFormulas.Critical || model.Setup.Formulas == ReportSetupData.eFormulas.All)
            {
                // With All, every anchor result from the model is detailed, not the boltResults
                // argument. With Critical, the list is replaced by the single extreme result.
                IList<BoltCheckResData> boltCheckResults = model.BoltResultsAnchor;
                if (model.Setup.Formulas == ReportSetupData.eFormulas.Critical)
                {
                    boltCheckResults = new List<BoltCheckResData> { model.ExtremeBoltResultAnchor };
                }

                foreach (BoltCheckResData cRes in boltCheckResults)
                {
                    // The id is a GUID hash, so it varies between calls and may be negative.
                    string chapterHeaderIdDetails = "ResTable_BoltsDetail_" + Guid.NewGuid().GetHashCode();
                    string chapterHeaderTextDetails = string.Format(resManager.GetString("DetailResultFor", model.RequiredCulture), ((BaseCheckResData)cRes).Name);
                    sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, chapterHeaderTextDetails, chapterHeaderIdDetails, false, false, model.RequiredCulture));
                    // Each detail chapter is the header followed by the HTML that
                    // DetailViewFactoryCAN builds for that result.
                    sb.Append(DetailViewFactoryCAN.ResultDetails(cRes));
                }
            }
        }

        /// <summary>
        /// Lists the columns of the design-data table in order: name, tension resistance and, for
        /// base plate data with shear available, shear resistance.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetAnchorDesignTableColDef(CultureInfo cultureInfo, ConnItemReportModel model)
        {
            var resManager = Resources.ResourceManager;

            ForceConverter forceConverter = new ForceConverter();
            CheckStatusConverter statusConv = new CheckStatusConverter();
            CheckValueConverter unityCheckConv = new CheckValueConverter();
            SpecialCharactersConverter specChConv = new SpecialCharactersConverter();
            STIF_F_GConverter scaleConv = new STIF_F_GConverter();

            IList<TableColumnDefinition> tableColDefTmp = new List<TableColumnDefinition>();
            tableColDefTmp.Add(new TableColumnDefinition("BoltAssemblyName", resManager.GetString("Name", cultureInfo), specChConv));
            tableColDefTmp.Add(new TableColumnDefinition("BoltTensionResistance", ProtocolHelpersCs.WriteSubscriptValue("N", "sar"), forceConverter));
            // The shear resistance column uses the same two tests as the shear-related parts of
            // AddResTableAnchors, so the design table and the results table agree.
            if (ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && model.Editor.IsBoltShearAvailable())
            {
                tableColDefTmp.Add(new TableColumnDefinition("BoltShearResistanceAnchor", ProtocolHelpersCs.WriteSubscriptValue("V", "sar"), forceConverter));
            }

            // The list is returned as it is, and the table in AddResTableAnchors reads it in this
            // order.
            return tableColDefTmp;
        }
    }
}
