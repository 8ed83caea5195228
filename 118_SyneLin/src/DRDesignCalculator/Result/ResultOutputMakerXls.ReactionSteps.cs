/*
 * Fills one worksheet with two tables for a stepped result set: first the reactions of each point
 * or line support per step, then the nodal forces and moments of the first load case scaled by
 * each step's factor. Both tables share seven columns and an interleaved row scheme: step i starts
 * at the header row plus i plus one and then advances by the step count, so the rows of all steps
 * alternate. Each step ends with a total row. Column 7 adds to each node moment the moment of that
 * node's forces about point p.
 */
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using CI.Geometry3D;
using SyneLin.DRDesign;
using AnalysisModel;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Writes both tables with one row cursor j for the whole sheet, so the second table starts
        /// wherever the first one ended.
        /// </summary>
        private void WriteNonLinearSheet(IDRDResultNonLinear results, ExcelSheet sheet, IEnumerable<Support2D> support2D, IEnumerable<LoadImpulse2D> loadImpulse2D)
        {
            sheet.Name = ResourceStrings.GetText(4444);

            // Row 1 holds the sheet title and row 2 the column headers; data rows start below row
            // 2.
            int j = 1;
            CellGrid.GetCells(sheet)[j, 1].Text = ResourceStrings.GetText(4495);
            j++;
            CellGrid.GetCells(sheet)[j, 1].Text = ResourceStrings.GetText(2189);
            CellGrid.GetCells(sheet)[j, 2].Text = ResourceStrings.GetText(3912);
            CellGrid.GetCells(sheet)[j, 3].Text = ResourceStrings.GetText(3927);
            CellGrid.GetCells(sheet)[j, 4].Text = ResourceStrings.GetText(4512);
            CellGrid.GetCells(sheet)[j, 5].Text = ResourceStrings.GetText(4515);
            CellGrid.GetCells(sheet)[j, 6].Text = ResourceStrings.GetText(4518);
            CellGrid.GetCells(sheet)[j, 7].Text = ResourceStrings.GetText(4529);

            // p is never assigned, so it stays at (0,0) and every lever arm in column 7 is
            // measured from the origin.
            Point p = default(Point);
            double NxSum = 0;
            double NzSum = 0;
            double MySum = 0;
            double MySumOut = 0;
            // ncol is both the number of steps and the row stride. Dn_list is indexed by step, so
            // it must hold at least ncol factors or the indexing throws.
            int ncol = NodeCounter.GetCount(results);
            List<float> Dn_list = DispatchSentinel.AsFloatSequence(results).ToList();
            // Interleaving example: with ncol = 2 and the header at row 2, step 0 writes rows 3,
            // 5, 7 and step 1 writes rows 4, 6, 8, so matching rows of the steps sit next to each
            // other.
            int resultsRowStart = j;
            for (int i = 0; i < ncol; i++)
            {
                double Dn = Dn_list[i];
                // The totals are reset for each step, so each total row covers only that step's
                // nodes.
                NxSum = 0;
                NzSum = 0;
                MySum = 0;
                MySumOut = 0;
                string B_toString = this.GetSubCaseLabel(SingletonHolder0714.GetSubCase(results, i));

                j = resultsRowStart + i + 1;
                // The enumerator is walked by hand inside try/finally, so it is disposed even if
                // writing a cell throws.
                IEnumerator<Support2D> enumerator = support2D.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Support2D s = enumerator.Current;

                        // Point supports are queried once, with sub-index 0. Supports that are
                        // neither point nor line supports add no rows.
                        if (s is PointSupport2D)
                    {
                        IEnumerable<ResultNode> enumerableResultNodes = MediaFrameToken.CollectNodes(results, s, 0, i);
                        // A null node collection means the support gives no rows for this step.
                        if (enumerableResultNodes != null)
                        {
                            IEnumerator<ResultNode> nodesEnumerator = enumerableResultNodes.GetEnumerator();
                            try
                            {
                                while (nodesEnumerator.MoveNext())
                                {
                                    ResultNode n = nodesEnumerator.Current;

                                    // Columns are the node number, the step label, the step
                                    // factor, and then the values at component indices 0, 1 and 5,
                                    // which are also summed into Nx, Nz and My.
                                    CellGrid.GetCells(sheet)[j, 1].Value = Holder1152.GetNodeNumber(n);
                                    CellGrid.GetCells(sheet)[j, 2].Text = B_toString;
                                    CellGrid.GetCells(sheet)[j, 3].Value = Dn;
                                    CellGrid.GetCells(sheet)[j, 4].Value = DropdownItemMarker.GetValue(n, 0);
                                    CellGrid.GetCells(sheet)[j, 5].Value = DropdownItemMarker.GetValue(n, 1);
                                    CellGrid.GetCells(sheet)[j, 6].Value = DropdownItemMarker.GetValue(n, 5);

                                    NxSum += DropdownItemMarker.GetValue(n, 0);
                                    NzSum += DropdownItemMarker.GetValue(n, 1);
                                    MySum += DropdownItemMarker.GetValue(n, 5);

                                    IPoint3D resultPoint3D = StaticHolder03.CreatePoint3D(SelfHolder081.ToModelSpace(DictionaryValueGetter.FindNodePoint(nonLinearResults[0])), Holder1152.GetNodeNumber(n));

                                    double rr = SingletonHolder1225.GetX(resultPoint3D) - p.X;
                                    double ss = InstanceHolder1244.GetY(resultPoint3D) - p.Y;
                                    // Moment of the node forces about p: the index-1 value times
                                    // the x lever arm, minus the index-0 value times the y lever
                                    // arm. For example, values 10 and 2 at (3, 1) give 10*3 - 2*1
                                    // = 28, so column 7 shows the node moment plus 28.
                                    double Myn = DropdownItemMarker.GetValue(n, 1) * rr - DropdownItemMarker.GetValue(n, 0) * ss;
                                    MySumOut += Myn;
                                    CellGrid.GetCells(sheet)[j, 7].Value = DropdownItemMarker.GetValue(n, 5) + Myn;
                                    // Jumping a full stride makes the next row of this step skip
                                    // the rows that belong to the other steps.
                                    j += ncol;
                                }
                            }
                            finally
                            {
                                if (nodesEnumerator != null)
                                {
                                    nodesEnumerator.Dispose();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (s is LineSupport2D)
                        {
                            // Line supports are queried with an increasing sub-index i2 until the
                            // query returns null. An empty but non-null collection writes no rows
                            // and does not end the loop.
                            int i2 = 0;
                            while (true)
                            {
                                IEnumerable<ResultNode> enumerableResultNodes = MediaFrameToken.CollectNodes(results, s, i2, i);
                                if (enumerableResultNodes == null)
                                {
                                    break;
                                }
                                IEnumerator<ResultNode> nodesEnumerator = enumerableResultNodes.GetEnumerator();
                                try
                                {
                                    while (nodesEnumerator.MoveNext())
                                    {
                                        ResultNode n = nodesEnumerator.Current;

                                        CellGrid.GetCells(sheet)[j, 1].Value = Holder1152.GetNodeNumber(n);
                                        CellGrid.GetCells(sheet)[j, 2].Text = B_toString;
                                        CellGrid.GetCells(sheet)[j, 3].Value = Dn;
                                        CellGrid.GetCells(sheet)[j, 4].Value = DropdownItemMarker.GetValue(n, 0);
                                        CellGrid.GetCells(sheet)[j, 5].Value = DropdownItemMarker.GetValue(n, 1);
                                        CellGrid.GetCells(sheet)[j, 6].Value = DropdownItemMarker.GetValue(n, 5);

                                        NxSum += DropdownItemMarker.GetValue(n, 0);
                                        NzSum += DropdownItemMarker.GetValue(n, 1);
                                        MySum += DropdownItemMarker.GetValue(n, 5);

                                        // The point for node n is built from its node number, and
                                        // its X and Y give the lever arms against p.
                                        IPoint3D resultPoint3D = StaticHolder03.CreatePoint3D(SelfHolder081.ToModelSpace(DictionaryValueGetter.FindNodePoint(results)), Holder1152.GetNodeNumber(n));

                                        double rr = SingletonHolder1225.GetX(resultPoint3D) - p.X;
                                        double ss = InstanceHolder1244.GetY(resultPoint3D) - p.Y;
                                        double Myn = DropdownItemMarker.GetValue(n, 1) * rr - DropdownItemMarker.GetValue(n, 0) * ss;
                                        MySumOut += Myn;
                                        CellGrid.GetCells(sheet)[j, 7].Value = DropdownItemMarker.GetValue(n, 5) + Myn;

                                        j += ncol;
                                    }
                                }
                                finally
                                {
                                    if (nodesEnumerator != null)
                                    {
                                        nodesEnumerator.Dispose();
                                    }
                                }
                                // Move on to the next sub-index of the same line support.
                                i2++;
                            }
                        }
                    }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }

                // Total row of the step: columns 4 to 6 hold the summed components, and column 7
                // holds only the summed lever-arm moments, without the node moments.
                CellGrid.GetCells(sheet)[j, 1].Text = ResourceStrings.GetText(4544);
                CellGrid.GetCells(sheet)[j, 2].Text = B_toString;
                CellGrid.GetCells(sheet)[j, 3].Value = Dn;
                CellGrid.GetCells(sheet)[j, 4].Value = NxSum;
                CellGrid.GetCells(sheet)[j, 5].Value = NzSum;
                CellGrid.GetCells(sheet)[j, 6].Value = MySum;
                CellGrid.GetCells(sheet)[j, 7].Value = MySumOut;
                j += ncol;
            }
            // After the loop, the cursor sits one stride past the last step's total row. The two
            // increments add more empty rows before the second header.
            j++;

            j++;
            CellGrid.GetCells(sheet)[j, 1].Text = ResourceStrings.GetText(2189);
            CellGrid.GetCells(sheet)[j, 2].Text = ResourceStrings.GetText(3912);
            CellGrid.GetCells(sheet)[j, 3].Text = ResourceStrings.GetText(3927);
            CellGrid.GetCells(sheet)[j, 4].Text = ResourceStrings.GetText(4512);
            CellGrid.GetCells(sheet)[j, 5].Text = ResourceStrings.GetText(4515);
            CellGrid.GetCells(sheet)[j, 6].Text = ResourceStrings.GetText(4518);
            CellGrid.GetCells(sheet)[j, 7].Text = ResourceStrings.GetText(4529);

            // The second table reuses the same interleaved layout, anchored at its own header row.
            resultsRowStart = j;
            for (int imp = 0; imp < ncol; imp++)
            {
                double Nx = 0;
                double Nz = 0;
                double MyI = 0;
                double My = 0;

                double Dn = Dn_list[imp];
                string B_toString = this.GetSubCaseLabel(SingletonHolder0714.GetSubCase(results, imp));

                j = resultsRowStart + imp + 1;

                // Only the first load case is used. When there is none, each step gets just a
                // total row of zeros.
                ISolverLoadCase solverLoadCase = SingletonHolder038.GetLoadCases(DictionaryValueGetter.FindNodePoint(results)).FirstOrDefault();

                if (solverLoadCase != null)
                {
                    SolverLoadCase sc = solverLoadCase as SolverLoadCase;
                    // Node list: the distinct force nodes first, then the moment nodes not already
                    // listed, so a node with both forces and moments gets a single row.
                    List<int> nodesToCalc = InstanceHolder0164.GetForceNodes(sc).Select(x => x.NodeId).Distinct().ToList();
                    nodesToCalc = nodesToCalc.Concat(Holder0342.GetMomentNodes(sc).Select(x => x.NodeId).Except(nodesToCalc)).ToList();
                    foreach (int i in nodesToCalc)
                    {
                        // Several force or moment entries on one node are summed, each scaled by
                        // the step factor Dn. For example, X forces of 4 and 6 at Dn = 0.5 give 5.
                        double[] xs = new double[] { 0, 0, 0, 0 };
                        foreach (ForceInNode fn in InstanceHolder0164.GetForceNodes(sc).Where(w => w.NodeId == i))
                        {
                            xs[0] += SingletonHolder086.GetForceX(fn) * Dn;
                            xs[1] += SingletonHolder0666.GetForceY(fn) * Dn;
                        }
                        foreach (MomentInNode mn in Holder0342.GetMomentNodes(sc).Where(w => w.NodeId == i))
                        {
                            xs[2] += InstanceHolder0515.GetMomentValue(mn) * Dn;
                        }

                        // Same column layout as the reaction table, with the node id in column 1.
                        CellGrid.GetCells(sheet)[j, 1].Value = i;
                        CellGrid.GetCells(sheet)[j, 2].Text = B_toString;
                        CellGrid.GetCells(sheet)[j, 3].Value = Dn;
                        CellGrid.GetCells(sheet)[j, 4].Value = xs[0];
                        CellGrid.GetCells(sheet)[j, 5].Value = xs[1];
                        CellGrid.GetCells(sheet)[j, 6].Value = xs[2];

                        Nx += xs[0];
                        Nz += xs[1];
                        My += xs[2];

                        IPoint3D resultPoint3D = StaticHolder03.CreatePoint3D(SelfHolder081.ToModelSpace(DictionaryValueGetter.FindNodePoint(results)), i);
                        double rr = SingletonHolder1225.GetX(resultPoint3D) - p.X;
                        double ss = InstanceHolder1244.GetY(resultPoint3D) - p.Y;
                        // This is the same lever-arm moment about p as in the reaction table, now
                        // taken from the scaled forces.
                        double Myn = xs[1] * rr - xs[0] * ss;
                        MyI += Myn;
                        CellGrid.GetCells(sheet)[j, 7].Value = xs[2] + Myn;

                        j += ncol;
                    }
                }

                // Total row for this step's applied loads: the summed components, and in column 7
                // only the summed lever-arm moments.
                CellGrid.GetCells(sheet)[j, 1].Text = ResourceStrings.GetText(4555);
                CellGrid.GetCells(sheet)[j, 2].Text = B_toString;
                CellGrid.GetCells(sheet)[j, 3].Value = Dn;
                CellGrid.GetCells(sheet)[j, 4].Value = Nx;
                CellGrid.GetCells(sheet)[j, 5].Value = Nz;
                CellGrid.GetCells(sheet)[j, 6].Value = My;
                CellGrid.GetCells(sheet)[j, 7].Value = MyI;

                // Stride to this step's next slot, so the next step's rows keep the interleaving
                // intact.
                j += ncol;
            }
        }
    }
}
