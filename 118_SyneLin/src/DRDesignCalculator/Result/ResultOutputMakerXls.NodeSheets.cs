/*
 * Writes nonlinear node results into spreadsheet sheets, one result per row under a heading row.
 * Each WriteSheet overload first keeps only the nodes whose model-item index is in the given set.
 * It then writes the headings in row 1 and copies each returned ResultNode's position and three of
 * its values into columns. The first overload reads one increment from the first stored nonlinear
 * result. The other two loop over every load-case combination of a given result, interleave the
 * rows of all cases and label each row through GetSubCaseLabel.
 */
using SyneLin.DRDesign;
using CI.DataModel;
using CI.Geometry3D;
using CI.ResultsStorage;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Writes a single-increment sheet: each ResultNode returned for Increment fills the next
        /// row, starting at row 2. If GetResult returns null, only the heading row is written.
        /// </summary>
        private void WriteSheet(ExcelSheet output, HashSet<int> beams)
        {
            var nodes = new List<IPoint3D>();
            // The index is read through IModelItem, so every node here is expected to implement it
            // as well as IPoint3D.
            foreach (IPoint3D item in nonLinearResults[0].GetNodes())
            {
                if (beams.Contains((item as IModelItem).Index))
                {
                    nodes.Add(item);
                }
            }

            output.Header = SR.Node;
            output.Data[1, 1].Text = SR.Position + " [m]";
            output.Data[1, 2].Text = SR.Value + " [mm]";
            output.Data[1, 3].Text = "UX [mm]";
            output.Data[1, 4].Text = $"Max {SR.Displacement} [mm]";

            int i = 1;
            IEnumerable<ResultNode> result = nonLinearResults[0].GetResult(nodes, Increment);
            if (result != null)
            {
                foreach (ResultNode v in result)
                {
                    // Incremented before writing so the first result lands in row 2, just under
                    // the headings.
                    i++;
                    output.Data[i, 1].Value = v.Position;
                    output.Data[i, 2].Value = v.Values[0];
                    output.Data[i, 3].Value = v.Values[1];
                    // Values[5] goes to the Max column, so indices 2 to 4 are not written to this
                    // sheet.
                    output.Data[i, 4].Value = v.Values[5];
                }
            }
        }

        /// <summary>
        /// Writes every load-case combination of sub into one sheet. A null, empty or whitespace
        /// subName falls back to the node heading.
        /// </summary>
        private void WriteSheet(string subName, IDRDResultNonLinear sub, ExcelSheet output, HashSet<int> beams)
        {
            var nodes = new List<IPoint3D>();
            foreach (IPoint3D ipoint in sub.GetNodes())
            {
                if (beams.Contains((ipoint as IModelItem).Index))
                {
                    nodes.Add(ipoint);
                }
            }

            output.Header = string.IsNullOrWhiteSpace(subName) ? SR.Node : subName;
            output.Data[1, 1].Text = SR.Position + " [m]";
            output.Data[1, 2].Text = SR.LoadName;
            output.Data[1, 3].Text = SR.SubcaseIDRD;
            output.Data[1, 4].Text = SR.Value + " [mm]";
            output.Data[1, 5].Text = "UX [mm]";
            output.Data[1, 6].Text = $"Max {SR.Displacement} [mm]";

            int i = 1;
            // The combination count is both the loop bound and the row stride used below.
            int beamCount = sub.LoadCaseCombinationsCount;
            List<float> loadCaseCombinations = sub.LoadCaseCombinations.ToList();
            for (int caseIndex = 0; caseIndex < beamCount; caseIndex++)
            {
                double combination = loadCaseCombinations[caseIndex];
                string subcaseName = GetSubCaseLabel(sub.GetSubCaseType(caseIndex));

                // Rows interleave by case: case k starts at row k+2, and each further result of
                // that case moves down by the case count. With 3 cases and 2 results each, case 0
                // fills rows 2 and 5, case 1 fills rows 3 and 6, and case 2 fills rows 4 and 7.
                i = caseIndex + 2;
                IEnumerable<ResultNode> caseResults = sub.GetResult(nodes, caseIndex);
                if (caseResults != null)
                {
                    foreach (ResultNode v in caseResults)
                    {
                        output.Data[i, 1].Value = v.Position;
                        output.Data[i, 2].Text = subcaseName;
                        // Column 3 holds the combination value itself, widened from float to
                        // double.
                        output.Data[i, 3].Value = combination;
                        output.Data[i, 4].Value = v.Values[0];
                        output.Data[i, 5].Value = v.Values[1];
                        output.Data[i, 6].Value = v.Values[5];

                        i += beamCount;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same interleaved row layout as the overload above, but the sheet header is
        /// always the node heading.
        /// </summary>
        private void WriteSheet(IDRDResultNonLinear sub, ExcelSheet output, HashSet<int> beams, NodeValue direction)
        {
            var nodes = new List<IPoint3D>();
            foreach (IPoint3D ipoint in sub.GetNodes())
            {
                if (beams.Contains((ipoint as IModelItem).Index))
                {
                    nodes.Add(ipoint);
                }
            }

            output.Header = SR.Node;
            output.Data[1, 1].Text = SR.Position + " [m]";
            output.Data[1, 2].Text = SR.LoadName;
            output.Data[1, 3].Text = SR.SubcaseIDRD;
            output.Data[1, 4].Text = SR.Value + " [mm]";
            output.Data[1, 5].Text = "UX [mm]";
            output.Data[1, 6].Text = $"Max {SR.Displacement} [mm]";

            int i = 1;
            int beamCount = sub.LoadCaseCombinationsCount;
            List<float> loadCaseCombinations = sub.LoadCaseCombinations.ToList();
            for (int caseIndex = 0; caseIndex < beamCount; caseIndex++)
            {
                double combination = loadCaseCombinations[caseIndex];
                string name = GetSubCaseLabel(sub.GetSubCaseType(caseIndex));

                i = caseIndex + 2;
                IEnumerable<ResultNode> result = sub.GetResult(nodes, caseIndex);
                if (result != null)
                {
                    foreach (ResultNode v in result)
                    {
                        output.Data[i, 1].Value = v.Position;
                        output.Data[i, 2].Text = name;
                        output.Data[i, 3].Value = combination;
                        output.Data[i, 4].Value = v.Values[0];
                        output.Data[i, 5].Value = v.Values[1];
                        output.Data[i, 6].Value = v.Values[5];

                        i += beamCount;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a subcase type to its label, and PLS uses the permanent ULS label. Any other type
        /// returns an empty string, which leaves column 2 blank for that case.
        /// </summary>
        private string GetSubCaseLabel(SubCaseType subCaseType)
        {
            switch (subCaseType)
            {
                case SubCaseType.ULS:
                    return SR.SubCaseTypeULSStat;
                case SubCaseType.SLS:
                    return SR.SubCaseTypeSLSChar;
                case SubCaseType.PLS:
                    return SR.SubCaseTypeULSPerm;
                default:
                    return "";
            }
        }
    }
}
