/*
 * Turns a reinforced section's result texts into 2D text scenes. Builder methods each return a
 * list of label strings, which are gathered in a dictionary keyed by a heading from Tbl.Strings.
 * The two scene methods then read the groups back in a fixed order and pass them to
 * AppendLabelParts, which joins items into one running line under a per-line item budget.
 * BuildSectionScene keeps everything on a single line and returns it as one text item.
 * AddSectionLabels calls FlushLabelLine whenever a line is full and writes at most two rows into a
 * 2-by-1 grid added to the caller's scene; the running line, budget and row count pass between the
 * helpers by ref, so each call continues where the previous one stopped.
 */
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using CI.SceneDrw2D;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter {
    /// <summary>
    /// Class for reinforcement results presenter for section types that are not Standard Section
    /// </summary>
    public static partial class ReinfSectionModelPresenter {
        /// <summary>
        /// Returns scene with the text lines of the section description
        /// </summary>
        /// <param name="material"></param>
        /// <param name="crSect"></param>
        /// <param name="reinfsetup"></param>
        /// <returns></returns>
        internal static Scene2D BuildSectionScene(IReinforcedSectModel material, IReinforcedSection crSect, SetupPresenter reinfsetup) {
            IDictionary<string, IList<string>> results = new Dictionary<string, IList<string>>();
            // Only non-null, non-empty lists are stored, so a key that is absent later means the
            // builder produced nothing for that group.
            IList<string> concTexts = BuildStirrupDescriptions(material, crSect, reinfsetup);
            if (concTexts != null) {
                if (concTexts.Count > 0)
                    results.Add(Tbl.Strings[1429], concTexts);
            }
            IList<string> rebarTexts = BuildShearLoopDescriptions(material, crSect, reinfsetup);
            if (rebarTexts != null) {
                if (rebarTexts.Count > 0)
                    results.Add(Tbl.Strings[1444], rebarTexts);
            }

            // With neither stirrup nor shear loop texts there is nothing to draw, and the caller
            // gets null instead of an empty scene.
            if (results.Count < 1) return null;

            IList<string> values = null;
            // A group is cut short only once this item budget runs out; for example three stirrup
            // items leave 96 slots for the shear loop items on the same line.
            int colcount = unchecked(100 - 1);
            int roundedDigits = 0;
            string emptystring = string.Empty;
            // If the stirrup group was not stored, TryGetValue leaves values null and
            // AppendLabelParts returns false without touching the line.
            results.TryGetValue(Tbl.Strings[1429], out values);
            bool stirrupsAppended = AppendLabelParts(values, ref colcount, ref roundedDigits, ref emptystring);
            bool loopsFound = results.TryGetValue(Tbl.Strings[1444], out values);
            bool loopsAppended = AppendLabelParts(values, ref colcount, ref roundedDigits, ref emptystring);
            double vertsp = Extension.UnitWriter.GetSize();
            Scene2D text = new Scene2D();
            // The whole joined string, with three spaces after each item, becomes one top-left
            // aligned text item at the origin.
            SceneItemCreator.TextItem(text, emptystring, vertsp, new Point(), 0d, Scene2D.TextAlign.TopLeft, null, null);

            return text;
        }

        /// <summary>
        /// Adds the result texts of the section to the scene
        /// </summary>
        /// <param name="material"></param>
        /// <param name="crSect"></param>
        /// <param name="text"></param>
        /// <param name="reinfsetup"></param>
        /// <param name="xcoord1"></param>
        /// <param name="ycoord"></param>
        /// <param name="drawConcReinf"></param>
        /// <param name="colcount"></param>
        private static void AddSectionLabels(IReinforcedSectModel material, IReinforcedSection crSect, Scene2D text, SetupPresenter reinfsetup, double xcoord1, double ycoord, bool drawConcReinf, int colcount) {
            // Each group is added under its own heading string, and Dictionary.Add throws if two
            // headings are equal.
            IDictionary<string, IList<string>> results = new Dictionary<string, IList<string>>();

            // Create content
            DefaultItemLimit = drawConcReinf ? 50 : 30;
            // Concrete labels here and the result lines at the end are collected in every mode;
            // the groups in between depend on drawConcReinf.
            IList<string> concTexts = BuildConcreteLabels(material, crSect);
            if (concTexts != null) {
                if (concTexts.Count > 0)
                    results.Add(Tbl.Strings[1463], concTexts);
            }
            IList<string> rebarTexts;
            // When drawConcReinf is false every group is collected; when it is true, this group
            // and the nominal and design value groups appear only if IsUllsActual is set.
            if (!drawConcReinf || reinfsetup.IsUllsActual) {
                IList<string> chckTexts = BuildReinforcementLabels(material, crSect, reinfsetup, xcoord1);
                if (chckTexts != null) {
                    if (chckTexts.Count > 0)
                        results.Add(Tbl.Strings[1488], chckTexts);
                }
            }
            // In the same way, the summary, stirrup, shear loop and both uncracked stress groups
            // depend on IsSstlsActual when drawConcReinf is true.
            if (!drawConcReinf || reinfsetup.IsSstlsActual) {
                IList<string> disTexts = BuildSectionSummary(material, crSect, reinfsetup, xcoord1);
                if (disTexts != null) {
                    if (disTexts.Count > 0)
                        results.Add(Tbl.Strings[1515], disTexts);
                }
                IList<string> desTexts = BuildStirrupDescriptions(material, crSect, reinfsetup);
                if (desTexts != null) {
                    if (desTexts.Count > 0)
                        results.Add(Tbl.Strings[1429], desTexts);
                }
                IList<string> loopTexts = BuildShearLoopDescriptions(material, crSect, reinfsetup);
                if (loopTexts != null) {
                    if (loopTexts.Count > 0)
                        results.Add(Tbl.Strings[1444], loopTexts);
                }
            }
            if (!drawConcReinf || reinfsetup.IsUllsActual) {
                IList<string> recTexts = NominalValueLines(material, crSect, reinfsetup, xcoord1);
                if (recTexts != null) {
                    if (recTexts.Count > 0)
                        results.Add(Tbl.Strings[1536], recTexts);
                }
                IList<string> dutTexts = DesignValueLines(material, crSect, reinfsetup, xcoord1);
                if (dutTexts != null && dutTexts.Count > 0)
                    results.Add(Tbl.Strings[1555], dutTexts);
            }
            if (!drawConcReinf || reinfsetup.IsSstlsActual) {
                IList<string> cstrConcTexts = UncrackedConcStressLines(material, crSect, reinfsetup, xcoord1, false);
                if (cstrConcTexts != null) {
                    if (cstrConcTexts.Count > 0)
                        results.Add(Tbl.Strings[1576], cstrConcTexts);
                }
                // The same builder is called again with the last argument true, and its lines go
                // under a separate heading.
                cstrConcTexts = UncrackedConcStressLines(material, crSect, reinfsetup, xcoord1, true);
                if (cstrConcTexts != null) {
                    if (cstrConcTexts.Count > 0)
                        results.Add(Tbl.Strings[1597], cstrConcTexts);
                }
            }
            rebarTexts = BuildResultLines(crSect);
            if (rebarTexts != null && rebarTexts.Count > 0)
                results.Add(Tbl.Strings[1624], rebarTexts);

            if (results.Count > 0) {
                // The grid has room for two rows of one column, and FlushLabelLine ignores
                // requests beyond the second row.
                Scene2D[,] lines = new Scene2D[2, 1];
                double vertsp = Extension.UnitWriter.GetSize();
                // colcount1 is the number of items still allowed on the current line; with
                // colcount 4 a line takes three items, plus a fourth if that one finishes the
                // group.
                int colcount1 = colcount - 1;
                // roundedDigits serves as the count of rows already flushed; FlushLabelLine
                // increments it and the pre-flush tests below read it.
                int roundedDigits = 0;
                IList<string> values = null;
                string emptystring = string.Empty;
                results.TryGetValue(Tbl.Strings[1463], out values);
                // The first group is flushed if it overflowed, or if it used the budget exactly
                // and left text on the line, so the next group starts on a fresh row.
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring) || (colcount1 == 0 && !emptystring.Equals(string.Empty)))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                bool flag = results.TryGetValue(Tbl.Strings[1488], out values);
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1515], out values);
                if (values != null) {
                    // Before a group is appended, the line is flushed when the group would not fit
                    // the remaining budget, but only while no row has been written yet; for
                    // example 5 items with 3 slots left gives 4 > 3, so the group starts a new
                    // row.
                    if (values.Count - 1 > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1429], out values);
                if (values != null) {
                    if (values.Count - 1 > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1444], out values);
                if (values != null) {
                    if (values.Count - 1 > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1536], out values);
                if (values != null) {
                    // From here the test uses the full count, so groups move to a new row more
                    // readily: 4 items with 3 slots left gives 4 > 3 and flushes, whereas the
                    // earlier test gives 3 > 3 and keeps the group on the line.
                    if (values.Count > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1555], out values);
                if (values != null) {
                    if (values.Count > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1576], out values);
                if (values != null) {
                    if (values.Count > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                flag = results.TryGetValue(Tbl.Strings[1597], out values);
                if (values != null) {
                    if (values.Count > colcount1 && roundedDigits < 1)
                        FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                }
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                results.TryGetValue(Tbl.Strings[1624], out values);
                // Same pre-flush test as the groups above, folded into one condition together with
                // the null check.
                if (values != null && values.Count > colcount1 && roundedDigits < 1)
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                if (AppendLabelParts(values, ref colcount1, ref roundedDigits, ref emptystring))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);
                // Print the rest of the line
                if (!emptystring.Equals(string.Empty))
                    FlushLabelLine(lines, ref emptystring, ref roundedDigits, ref colcount1, colcount);

                // Add the text grid to the scene
                double size = -0.003;
                // The grid is placed at x 0 and the given ycoord; xcoord1 only reaches the
                // builders.
                text.AddGrid(lines, 0d, new Point(0, ycoord), size, null);
            }
        }

        /// <summary>
        /// Writes the collected line into the next row of the text grid and starts a new line
        /// </summary>
        /// <param name="pTexts"></param>
        /// <param name="pLine"></param>
        /// <param name="pRowCount"></param>
        /// <param name="pColCount"></param>
        /// <param name="pColumnCount"></param>
        private static void FlushLabelLine(Scene2D[,] pTexts, ref string pLine, ref int pRowCount, ref int pColCount, int pColumnCount) {
            // Only rows 0 and 1 exist in the grid, so once two rows are written the call returns
            // and leaves pLine, pRowCount and pColCount unchanged; text appended afterwards keeps
            // accumulating in the line but is not written.
            if (pRowCount > 1)
                return;

            double vertsp = Extension.UnitWriter.GetSize();
            Scene2D text = new Scene2D();
            SceneItemCreator.TextItem(text, pLine, vertsp, new Point(), 0d, Scene2D.TextAlign.TopLeft, null, null);

            // Each row holds its own scene containing one text item, and pRowCount selects the
            // row.
            pTexts[pRowCount, 0] = text;
            // Reset the line
            pLine = string.Empty;
            pRowCount++;
            // The budget is refilled to one less than the column count, which matches the starting
            // value that AddSectionLabels gives colcount1.
            pColCount = pColumnCount - 1;
        }

        /// <summary>
        /// Splits the entire text on column lines
        /// </summary>
        /// <param name="pTextLine"></param>
        /// <param name="pColCount"></param>
        /// <param name="pRowCount"></param>
        /// <param name="pLine"></param>
        private static bool AppendLabelParts(IList<string> pTextLine, ref int pColCount, ref int pRowCount, ref string pLine) {
            // The result is true only when the budget reached zero with items still left, which
            // the callers take as a full line.
            bool controll = false;
            // A null list, as left by a TryGetValue that found nothing, changes neither the line
            // nor the budget.
            if (pTextLine == null) return controll;
            int i1 = 0;
            // Each item is followed by three spaces and consumes one unit of budget; a budget of
            // zero on entry skips the loop entirely.
            while (pColCount > 0 && i1 < pTextLine.Count) {
                pLine = string.Concat(pLine, pTextLine[i1], "   ");
                pColCount = pColCount - 1;
                i1++;
            }
            // Worked example with budget 2: three items are all appended, the third beyond the
            // budget. With four items, the first two are followed by the Tbl.Strings[1635] text
            // and the other two are not appended. Both cases return true.
            if (pColCount == 0 && i1 < pTextLine.Count) {
                if (i1 == pTextLine.Count - 1)
                    pLine = string.Concat(pLine, pTextLine[i1], "   ");
                else
                    pLine = string.Concat(pLine, Tbl.Strings[1635]);
                controll = true;
            }
            return controll;
        }        
    }
}
