/*
 * Writes a nonlinear design result into one spreadsheet table: a header row, then one row per
 * element node for each sub-case and each slab part. FillNonLinearSheet reads the sub-case count
 * and one value per sub-case from the result. For each slab part whose member mesh can be fetched,
 * it pulls five element result sets, two of them with Master and Slave swapped. It pairs them
 * first by element and then by node, and writes ids, names, the sub-case label and value, and node
 * components into 21 columns. Rows of different sub-cases interleave: a sub-case starts at row i +
 * 2 and each written row moves the index on by the sub-case count.
 */
using System.Collections.Generic;
using SyneLin.DRDesign;
using PrideZa.Diagnostics;
using CI.Geometry3D;
using System.Linq;
using System;
using AnalysisModel;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Class that allows to save in the xls format (MS Excel)
    /// </summary>
	public partial class ResultOutputMakerXls
	{
        /// <summary>
        /// Fills singleTable in place; filename only names the table. lstParSlabs is walked once
        /// per sub-case, so its order sets the order of the row blocks inside each sub-case.
        /// </summary>
        private void FillNonLinearSheet(string filename, IDRDResultNonLinear nvDRD, ExcelSheet singleTable, IEnumerable<MemberPart2D> lstParSlabs, bool bWithLinks, double diameter, double step)
        {
			ExcelSheet spreadsheetOpcTables = singleTable;
            // A null or empty filename falls back to a resource text for the table name.
            spreadsheetOpcTables.TableName = ((!string.IsNullOrEmpty(filename)) ? filename : ResourceStrings.GetText(3961));
            // Row 1 holds the 21 column headers, which line up with the 21 columns written for
            // each data row further down; data rows start at row 2.
            CellGrid.GetCells(singleTable)[1, 1].CellValue = ResourceStrings.GetText(2257);
            CellGrid.GetCells(singleTable)[1, 2].CellValue = ResourceStrings.GetText(2189);
            CellGrid.GetCells(singleTable)[1, 3].CellValue = ResourceStrings.GetText(2248);
            CellGrid.GetCells(singleTable)[1, 4].CellValue = ResourceStrings.GetText(3912);
            CellGrid.GetCells(singleTable)[1, 5].CellValue = ResourceStrings.GetText(3927);
            CellGrid.GetCells(singleTable)[1, 6].CellValue = ResourceStrings.GetText(4012);
            CellGrid.GetCells(singleTable)[1, 7].CellValue = ResourceStrings.GetText(4019);
            CellGrid.GetCells(singleTable)[1, 8].CellValue = ResourceStrings.GetText(4026);
            CellGrid.GetCells(singleTable)[1, 9].CellValue = ResourceStrings.GetText(4035);
            CellGrid.GetCells(singleTable)[1, 10].CellValue = ResourceStrings.GetText(4042);
            CellGrid.GetCells(singleTable)[1, 11].CellValue = ResourceStrings.GetText(4049);
            CellGrid.GetCells(singleTable)[1, 12].CellValue = ResourceStrings.GetText(4058);
            CellGrid.GetCells(singleTable)[1, 13].CellValue = ResourceStrings.GetText(4061);
            CellGrid.GetCells(singleTable)[1, 14].CellValue = ResourceStrings.GetText(4068);
            CellGrid.GetCells(singleTable)[1, 15].CellValue = ResourceStrings.GetText(4075);
            CellGrid.GetCells(singleTable)[1, 16].CellValue = ResourceStrings.GetText(4082);
            CellGrid.GetCells(singleTable)[1, 17].CellValue = ResourceStrings.GetText(4089);
            CellGrid.GetCells(singleTable)[1, 18].CellValue = ResourceStrings.GetText(4098);
            CellGrid.GetCells(singleTable)[1, 19].CellValue = ResourceStrings.GetText(4105);
            CellGrid.GetCells(singleTable)[1, 20].CellValue = ResourceStrings.GetText(4112);
            CellGrid.GetCells(singleTable)[1, 21].CellValue = ResourceStrings.GetText(4135);
            Dictionary<int, ResultElement2D> dictionary = SingletonHolder0683.GetAllElements().ToDictionary((ResultElement2D k) => k.Element.Id);
            // This start value is replaced by i + 2 at the top of each pass of the loop.
            int rowIndex = 1;
            // count is both the number of loop passes and the stride between the rows of one
            // sub-case.
            int count = NodeCounter.GetCount(nvDRD);
            // Holds one value per sub-case and is read by index i, so it must hold at least count
            // entries.
            List<float> results = DispatchSentinel.AsFloatSequence(nvDRD).ToList();
            IList<IFemElement2D> results2 = null;
            for (int i = 0; i < count; i++)
            {
                // The float is widened to double and goes into column 5 of every row of this
                // sub-case.
                double z = results[i];
                string item = GetSubCaseLabel(SingletonHolder0714.GetSubCase(nvDRD, i));
                // With count 3, sub-case 0 writes rows 2, 5, 8 and so on, and sub-case 1 writes
                // rows 3, 6, 9. Within one sub-case the index is not reset per slab part, so a
                // later slab part continues below the earlier one.
                rowIndex = i + 2;
                foreach (MemberPart2D item2 in lstParSlabs)
                {
                    // Slab parts whose member yields no mesh from the provider get no rows for
                    // this sub-case.
                    if (InstanceHolder0776.TryGetMesh(MoorDirectory.GetMeshProvider(DictionaryValueGetter.FindNodePoint(nvDRD)), SingletonHolder0283.GetMember(item2), ref results2))
                    {
                        // A fresh dictionary for each slab part and sub-case. It is filled with
                        // the element ids of first and handed to both Split calls.
                        IDictionary<int, int> dictIdNodes = SingletonHolder1295.CreateDictionary();
                        IEnumerable<ResultElement2D> first = SingletonHolder1122.GetResults(nvDRD, item2, i);
                        // The projection is materialised once. The Master/Slave swap runs a single
                        // time, before Split and the FirstOrDefault lookup below, so the
                        // orientation seen does not depend on how often second is walked.
                        IEnumerable<ResultElement2D> second = first.Select(delegate (ResultElement2D x)
                        {
                            ResultElement2DNode master = x.Master;
                            x.Master = x.Slave;
                            x.Slave = master;
                            return x;
                        }).ToList();
                        // Every element id of the first result set maps to 1; a repeated id just
                        // sets the same key again.
                        foreach (ResultElement2D element in first)
                        {
                            dictIdNodes[element.Element.Id] = 1;
                        }
                        // Split receives the swapped list. Its top and bottom outputs are
                        // overwritten by the second Split call.
                        ResultSplitter.Split(second, dictIdNodes, out var element2DNodeTop, out var element2DNodeBot);
                        IEnumerable<ResultElement2D> element2Ds = YarrowToken.GetResults(nvDRD, item2, i);
                        // Same swap as above. It is applied once, when first2 is materialised.
                        IEnumerable<ResultElement2D> first2 = element2Ds.Select(delegate (ResultElement2D x)
                        {
                            ResultElement2DNode master = x.Master;
                            x.Master = x.Slave;
                            x.Slave = master;
                            return x;
                        }).ToList();
                        ResultSplitter.Split(first2, dictIdNodes, out element2DNodeTop, out element2DNodeBot);
                        IEnumerable<ResultElement2D> second2 = InstanceHolder10.GetResults(nvDRD, item2, i);
                        IEnumerable<ResultElement2D> second3 = InstanceHolder0322.GetResults(nvDRD, item2, i);
                        // When any result set is null, this slab part is skipped for the current
                        // sub-case.
                        if (second == null || first == null || first2 == null || element2Ds == null || second2 == null || second3 == null)
                        {
                            continue;
                        }
                        // Each element of the first set drives the rows. The other sets are
                        // searched for a partner of the same element through the ElementRow
                        // predicates.
                        foreach (ResultElement2D item3 in first)
                        {
                            ElementRow elementRow = new ElementRow();
                            elementRow.ElementId = item3.Element.Id;
                            // FirstOrDefault keeps only the first match, so later duplicates are
                            // ignored; with no match the partner is null.
                            ResultElement2D resultElement2D = first2.FirstOrDefault(elementRow.MatchesPrimary);
                            ResultElement2D resultElement2D2 = second.FirstOrDefault(elementRow.MatchesSecondary);
                            ResultElement2D resultElement2D3 = element2Ds.FirstOrDefault(elementRow.MatchesTertiary);
                            ResultElement2D resultElement2D4 = second2.FirstOrDefault(elementRow.MatchesQuaternary);
                            ResultElement2D resultElement2D5 = second3.FirstOrDefault(elementRow.MatchesQuinary);
                            // The element is passed over when its partner from second, element2Ds,
                            // second2 or second3 is missing.
                            if (item3 == null || resultElement2D2 == null || resultElement2D3 == null || resultElement2D4 == null || resultElement2D5 == null)
                            {
                                continue;
                            }
                            // Gives one candidate row per node of the element; the check below
                            // decides whether that row is written.
                            foreach (ResultElement2DNode item4 in SingletonHolder0786.GetNodes(item3))
                            {
                                NodeRow2 nodeRow = new NodeRow2();
                                nodeRow.NodeId = item4;
                                // Node partners are found the same way, each among the nodes of
                                // the matching partner element.
                                ResultElement2DNode resultElement2DNode = SingletonHolder0786.GetNodes(resultElement2D).FirstOrDefault(nodeRow.MatchesNodeOne);
                                ResultElement2DNode resultElement2DNode2 = SingletonHolder0786.GetNodes(resultElement2D2).FirstOrDefault(nodeRow.MatchesNodeTwo);
                                ResultElement2DNode resultElement2DNode3 = SingletonHolder0786.GetNodes(resultElement2D3).FirstOrDefault(nodeRow.MatchesNodeThree);
                                ResultElement2DNode resultElement2DNode4 = SingletonHolder0786.GetNodes(resultElement2D4).FirstOrDefault(nodeRow.MatchesNodeFour);
                                ResultElement2DNode resultElement2DNode5 = SingletonHolder0786.GetNodes(resultElement2D5).FirstOrDefault(nodeRow.MatchesNodeFive);
                                // A row is written only when this node and its partners from the
                                // fourth and fifth sets exist.
                                if (nodeRow.NodeId != null && resultElement2DNode4 != null && resultElement2DNode5 != null)
                                {
                                    // Columns 1 to 5 identify the row: the element id as text, the
                                    // node number, the slab part name (empty when it has none),
                                    // the sub-case label and the sub-case value.
                                    CellGrid.GetCells(singleTable)[rowIndex, 1].CellValue = EmptyValue.ToText(ref elementRow.ElementId);
                                    CellGrid.GetCells(singleTable)[rowIndex, 2].NumberValue = InstanceHolder0317.GetNodeNumber(nodeRow.NodeId);
                                    CellGrid.GetCells(singleTable)[rowIndex, 3].CellValue = string.IsNullOrEmpty(Holder117.GetName(item2)) ? "" : Holder117.GetName(item2);
                                    CellGrid.GetCells(singleTable)[rowIndex, 4].CellValue = item;
                                    CellGrid.GetCells(singleTable)[rowIndex, 5].NumberValue = z;
                                    // Columns 6 to 8 take components 5, 6 and 7 of the node from
                                    // element2Ds. Columns 9 to 11 take components 0, 1 and 2 of
                                    // this row's own node.
                                    CellGrid.GetCells(singleTable)[rowIndex, 6].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode3, 5);
                                    CellGrid.GetCells(singleTable)[rowIndex, 7].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode3, 6);
                                    CellGrid.GetCells(singleTable)[rowIndex, 8].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode3, 7);
                                    CellGrid.GetCells(singleTable)[rowIndex, 9].NumberValue = InstanceHolder0418.GetValue(nodeRow.NodeId, 0);
                                    CellGrid.GetCells(singleTable)[rowIndex, 10].NumberValue = InstanceHolder0418.GetValue(nodeRow.NodeId, 1);
                                    CellGrid.GetCells(singleTable)[rowIndex, 11].NumberValue = InstanceHolder0418.GetValue(nodeRow.NodeId, 2);
                                    // Two value triples are built: one from components 5 to 7 of
                                    // the node from first2, and one from components 0 to 2 of the
                                    // node from the swapped list second.
                                    MainValues equilibriumMainValues = InstanceHolder0908.Create(InstanceHolder0418.GetValue(resultElement2DNode, 5), InstanceHolder0418.GetValue(resultElement2DNode, 6), InstanceHolder0418.GetValue(resultElement2DNode, 7));
                                    MainValues equilibriumMainValues2 = LocalSlot.Create(InstanceHolder0418.GetValue(resultElement2DNode2, 0), InstanceHolder0418.GetValue(resultElement2DNode2, 1), InstanceHolder0418.GetValue(resultElement2DNode2, 2));
                                    // Column 12 depends only on the second triple. Columns 13/14
                                    // and 15/16 apply the same two getters to the first triple and
                                    // then to the second.
                                    CellGrid.GetCells(singleTable)[rowIndex, 12].NumberValue = InstanceHolder020.GetValue(equilibriumMainValues2);
                                    CellGrid.GetCells(singleTable)[rowIndex, 13].NumberValue = SingletonHolder0282.GetValue(equilibriumMainValues);
                                    CellGrid.GetCells(singleTable)[rowIndex, 14].NumberValue = SingletonHolder0955.GetValue(equilibriumMainValues);
                                    CellGrid.GetCells(singleTable)[rowIndex, 15].NumberValue = SingletonHolder0282.GetValue(equilibriumMainValues2);
                                    CellGrid.GetCells(singleTable)[rowIndex, 16].NumberValue = SingletonHolder0955.GetValue(equilibriumMainValues2);
                                    // Columns 17 to 21 mix the fourth and fifth partners. Column
                                    // 17 is component 0 of the fourth, 18 and 19 are components 1
                                    // and 0 of the fifth, and 20 and 21 are components 1 and 2 of
                                    // the fourth.
                                    CellGrid.GetCells(singleTable)[rowIndex, 17].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode4, 0);
                                    CellGrid.GetCells(singleTable)[rowIndex, 18].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode5, 1);
                                    CellGrid.GetCells(singleTable)[rowIndex, 19].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode5, 0);
                                    CellGrid.GetCells(singleTable)[rowIndex, 20].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode4, 1);
                                    CellGrid.GetCells(singleTable)[rowIndex, 21].NumberValue = InstanceHolder0418.GetValue(resultElement2DNode4, 2);
                                    // Skips the rows kept for the other sub-cases, so the next row
                                    // of this sub-case lands count rows lower.
                                    rowIndex += count;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
