/*
 * Writes a support table to an Excel sheet in two passes over the same supports. The first pass
 * sizes the header from the longest line-support constraint list. The second pass writes one row
 * for each point or line support whose Id appears in the first entry of the active load
 * combinations' constraint maps. Both passes read nonLinearResults[0], so that list needs at least
 * one entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SyneLin.DRDesign;
using AnalysisModel;
using SyneLin.DRDesignCalculator.Models;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        private void WriteSupportTable(ExcelSheet results, IEnumerable<Support2D> sup2DEnum)
        {
            // Starts at 1 so the header gets at least one load column even when no line support
            // has constraints; line supports with 2 and 3 linked constraints give 3 columns.
            int numOfLoadCols = 1;
            // The enumerable is walked twice, here and in the writing pass, so it must be
            // re-enumerable.
            IEnumerator<Support2D> sup2DIt = sup2DEnum.GetEnumerator();

            try
            {
                while (sup2DIt.MoveNext())
                {
                    Support2D sup2D = sup2DIt.Current;
                    if (sup2D is LineSupport2D)
                    {
                        var lineSup = sup2D as LineSupport2D;
                        if (this.nonLinearResults[0].GetLoadCombinationsActiveInDR().LineSupportConstraints.Count != 0)
                        {
                            // Only the first entry of the line-support map is consulted; its value
                            // maps a support Id to that support's constraint list.
                            var supRelation = this.nonLinearResults[0].GetLoadCombinationsActiveInDR().LineSupportConstraints.First().Value;

                            IList<ISinglePointConstraint> linkedConstr;
                            if (supRelation.TryGetValue(lineSup.Id, out linkedConstr) &&
                                linkedConstr.Count > numOfLoadCols)
                                numOfLoadCols = linkedConstr.Count;
                        }
                    }
                }
            }
            finally
            {
                if (sup2DIt != null)
                    sup2DIt.Dispose();
            }

            // The header and data are written through the grid indexer with row first, then
            // column.
            results.col3 = SRResultsConst.Support2D;
            results.Cells[1, 1].text = SRResultsConst.ActiveInCase;
            results.Cells[1, 2].text = SRResultsConst.LoadCase;
            // Row 1 is the header; row is incremented before each data row is written, so data
            // starts at row 2.
            int row = 1;
            for (int i = 0; i < numOfLoadCols; i++)
            {
                // Load columns start at column 2 and their titles are numbered from 1.
                String title = string.Format(CultureInfo.InvariantCulture, SRResultsConst.ResultEndenLastP, i + 1);
                results.Cells[row, i + 2].text = title;
            }

            // A fresh enumerator is needed because the first one was consumed and disposed.
            sup2DIt = sup2DEnum.GetEnumerator();

            try
            {
                while (sup2DIt.MoveNext())
                {
                    Support2D sup2D = sup2DIt.Current;
                    if (sup2D is PointSupport2D)
                    {
                        PointSupport2D pointSup2D = sup2D as PointSupport2D;
                        if (this.nonLinearResults[0].GetLoadCombinationsActiveInDR().PointSupportConstraints.Count != 0)
                        {
                            var supRelation = this.nonLinearResults[0].GetLoadCombinationsActiveInDR().PointSupportConstraints.First().Value;
                            ISinglePointConstraint linkedConstr;

                            if (supRelation.TryGetValue(pointSup2D.Id, out linkedConstr))
                            {
                                row++;
                                // A null title is written as an empty string.
                                results.Cells[row, 1].text = String.IsNullOrEmpty(sup2D.LoadCaseTitle) ? "" : sup2D.LoadCaseTitle;
                                // A point support has a single constraint, so its active load
                                // fills only column 2.
                                results.Cells[row, 2].value2 = ModelData.ActiveLoad(linkedConstr);
                            }
                        }
                    }
                    else if (sup2D is LineSupport2D)
                    {
                        LineSupport2D lineSup2D = sup2D as LineSupport2D;

                        if (this.nonLinearResults[0].GetLoadCombinationsActiveInDR().LineSupportConstraints.Count != 0)
                        {
                            var supRelation = this.nonLinearResults[0].GetLoadCombinationsActiveInDR().LineSupportConstraints.First().Value;
                            IList<ISinglePointConstraint> linkedConstr;
                            if (supRelation.TryGetValue(lineSup2D.Id, out linkedConstr))
                            {
                                row++;
                                results.Cells[row, 1].text = String.IsNullOrEmpty(sup2D.LoadCaseTitle) ? "" : sup2D.LoadCaseTitle;

                                // idx is incremented before each write, so three constraints land
                                // in columns 2, 3 and 4, matching the header width from the first
                                // pass.
                                int idx = 1;
                                foreach (ISinglePointConstraint con in linkedConstr)
                                {
                                    idx++;
                                    results.Cells[row, idx].value2 = ModelData.ActiveLoad(con);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (sup2DIt != null)
                    sup2DIt.Dispose();
            }
        }
    }
}
