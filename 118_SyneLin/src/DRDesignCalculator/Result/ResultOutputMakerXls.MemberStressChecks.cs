/*
 * Fills a results spreadsheet with per-node stress limitation check values for 2D member parts,
 * and provides a helper that measures distance along a clustered chain of 1D finite elements.
 * WriteResultSheet writes a header row, then walks each load-case index of the nonlinear result.
 * For each one it collects final result values per result type across all parts, aligns them
 * element by element and node by node, and passes each aligned set to the check object's
 * GetCheckRatio before writing one row. The check object's InternalData dictionary is read after
 * each GetCheckRatio call to fill the last four columns, so that order matters.
 */
using AnalysisModel;
using AnalysisModel.Fem;
using AnalysisModel.Members;
using AnalysisModel.SectionProperties;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.WsBaseCore;
using SyneLin.WsBasicTypes;
using PrideZa.Diagnostics;
using Singletons;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Result output maker xls.
    /// </summary>
    public partial class ResultOutputMakerXls
    {
        #region EXCEL

        /// <summary>
        /// Writes nothing below the title when the check object is null or has no result-column
        /// mapping. Row 1 holds headers and data starts at row 2.
        /// </summary>
        private void WriteResultSheet(string sIdeaCaseName, IDRDResultNonLinear result,
            ExcelSheet resultData,
            IEnumerable<MemberPart2D> parts2d,
            StressLimitationCheckValue2D stressLimitationCheckValue)
        {
            #region HEADER

            // An empty or null case name falls back to a placeholder title, and this is set even
            // when the method returns early.
            resultData.StructureType = string.IsNullOrEmpty(sIdeaCaseName) ?
                MyResources.WS_NO_TITLE :
                sIdeaCaseName;

            // Without a check object there is nothing to evaluate, so the sheet keeps only its
            // title and gets no header row.
            if (stressLimitationCheckValue == null)
                return;

            CellBinding row = resultData.Spreadsheet[1, 1];
            row.CellText = MyResources.WS_FORCES_GROUP;

            row = resultData.Spreadsheet[1, 2];
            row.CellText = MyResources.WS_SURFACE_LOAD_IN;

            row = resultData.Spreadsheet[1, 3];
            row.CellText = MyResources.WS_LOAD_GROUP;

            row = resultData.Spreadsheet[1, 4];
            row.CellText = MyResources.WS_ERROR;

            row = resultData.Spreadsheet[1, 5];
            row.CellText = MyResources.WS_FACTOR;

            row = resultData.Spreadsheet[1, 6];
            row.CellText = MyResources.WS_CHECK_RULE;

            row = resultData.Spreadsheet[1, 7];
            row.CellText = MyResources.WS_PRESENTATION;

            row = resultData.Spreadsheet[1, 8];
            row.CellText = MyResources.WS_STATE;

            row = resultData.Spreadsheet[1, 9];
            row.CellText = MyResources.WS_DESIGN;

            #endregion HEADER

            #region DATA

            int rowNumber = 1;
            int forcesCount = ResultElement2DWrapper.ForceIndexesCount(result);
            List<float> hodnotaPomeru = result.CaseRatio.ToList();
            // The mapping drives which result values are requested, so an empty mapping leaves
            // only the header row.
            if (stressLimitationCheckValue.LoadCasesToResultColumns == null ||
                stressLimitationCheckValue.LoadCasesToResultColumns.Count == 0)
            {
                return;
            }

            int currentRowNumber = rowNumber;
            //For each loading
            for (int iInd = 0; iInd < forcesCount; ++iInd)
            {
                ResultRow resultRow = new ResultRow();
                // CaseRatio and LiC are indexed by the same load-case index, so both must have at
                // least forcesCount entries.
                double factor = hodnotaPomeru[iInd];
                string caseNumber = GetSubCaseLabel(result.LiC[iInd]);

                // Rows from different load cases are interleaved. With forcesCount 3, case 0
                // writes rows 2, 5, 8…, case 1 writes rows 3, 6, 9…, and case 2 writes rows 4, 7,
                // 10…; see the step at the end of the node loop.
                rowNumber = currentRowNumber + iInd + 1;
                List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> groupedCheckRulePaths =
                    new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
                // Mapping entries whose key is "lc" in any letter case are left out. The rest are
                // grouped by result type (Value.Item1), so each type gets one request listing its
                // (key, Item2) paths.
                var groupedTypesWNoLC =
                    stressLimitationCheckValue.LoadCasesToResultColumns.Where(p => p.Key.ToLower() != "lc").GroupBy(p => p.Value.Item1);
                foreach (var groupedType in groupedTypesWNoLC)
                {
                    IList<Tuple<string, int>> resultPaths = new List<Tuple<string, int>>();
                    foreach (var type in groupedType)
                    {
                        resultPaths.Add(Tuple.Create(type.Key, type.Value.Item2));
                    }

                    var sibblingTypes = Tuple.Create(groupedType.Key, resultPaths);
                    groupedCheckRulePaths.Add(sibblingTypes);
                }

                //Dictionary of parts values

                Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> partValues =
                    new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                //Get values for 1 part
                foreach (var part in parts2d)
                {
                    //From which forces
                    foreach (var loadCase in groupedCheckRulePaths)
                    {
                        //Get one value
                        var value = result.GetSelectedFinalResultValues(loadCase.Item2, part, iInd);

                        //When value exists, store it
                        if (value != null)
                        {
                            // Values of the same result type from every part are appended to one
                            // list, in part order, then group order.
                            if (!partValues.TryGetValue(loadCase.Item1, out var valueList))
                            {
                                valueList = new List<ResultElement2D>();
                                partValues.Add(loadCase.Item1, valueList);
                            }

                            valueList.AddRange(value);
                        }
                    }
                }

                //Structure model for position description
                var structureModel = ResultElement2DWrapper.CaseModel(result);
                resultRow.LoadCaseName = result.IsSimpleSurface;

                // A load case with no result values from any part writes no data rows.
                if (partValues.Count == 0)
                    continue;

                //Select first because all loading should have same values of check rule path
                var sampleSelectionCheckRatio = partValues.Keys.First();

                // Index jInd is used across every result type's list, so all lists must hold the
                // same number of elements, in matching order, with matching node counts. Otherwise
                // the lookups below go out of range or pair unrelated nodes.
                for (int jInd = 0; jInd < partValues[sampleSelectionCheckRatio].Count; jInd++)
                {
                    MemberGroupContext memberGroup = new MemberGroupContext();
                    memberGroup.Row = resultRow;
                    memberGroup.Members = partValues[sampleSelectionCheckRatio][jInd];
                    // The part is looked up in the case model by the group's matching rule. If
                    // nothing matches, it is null and is passed on as such to GetCheckRatio and
                    // Title.
                    MemberPart2D memberPart = ((IEnumerable)ResultElement2DWrapper.CaseModel(result).Members.Parts)
                        .OfType<MemberPart2D>()
                        .FirstOrDefault(memberGroup.MatchesMember);

                    // One spreadsheet row is produced per node of the current element. Each row
                    // takes that node from every result type at the same position.
                    for (int kInd = 0; kInd < memberGroup.Members.Nodes.Count; kInd++)
                    {
                        //Structure for parts with maximal ratios
                        Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> structureForMaxRatioPart = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();

                        foreach (var sampleValue in partValues.Keys)
                        {
                            //Store values for maximal ratios
                            structureForMaxRatioPart.Add(sampleValue, partValues[sampleValue][jInd].Nodes[kInd]);
                        }
                        //Calcutlate check ratio for input parameters
                        stressLimitationCheckValue.GetCheckRatio(structureForMaxRatioPart, memberPart, structureModel, result.Situation);

                        // Columns 1 and 2 identify the element and node by id, and column 3 holds
                        // the part title or an empty string.
                        resultData.Spreadsheet[rowNumber, 1].CellNumber = memberGroup.Members.Element.Id;
                        resultData.Spreadsheet[rowNumber, 2].CellNumber = memberGroup.Members.Nodes[kInd].Id;
                        resultData.Spreadsheet[rowNumber, 3].CellText = string.IsNullOrEmpty(ResultElement2DWrapper.Title(memberPart)) ? "" : ResultElement2DWrapper.Title(memberPart);
                        resultData.Spreadsheet[rowNumber, 4].CellText = caseNumber;
                        resultData.Spreadsheet[rowNumber, 5].CellNumber = factor;
                        // Columns 6 to 9 take values that GetCheckRatio left in InternalData,
                        // looked up by resource-text keys. A missing or NaN value leaves the cell
                        // untouched.
                        SetCellIfPresent(resultData.Spreadsheet[rowNumber, 6], stressLimitationCheckValue.InternalData, MyResources.WS_CHECK_RULE);
                        SetCellIfPresent(resultData.Spreadsheet[rowNumber, 7], stressLimitationCheckValue.InternalData, ResourceStrings.GetText(8327));
                        SetCellIfPresent(resultData.Spreadsheet[rowNumber, 8], stressLimitationCheckValue.InternalData, ResourceStrings.GetText(8215));
                        SetCellIfPresent(resultData.Spreadsheet[rowNumber, 9], stressLimitationCheckValue.InternalData, ResourceStrings.GetText(8236));

                        // Skipping forcesCount rows leaves room for the other load cases' rows
                        // between this case's nodes.
                        rowNumber += forcesCount;
                    }
                }
            }

            #endregion DATA
        }

        /// <summary>
        /// Writes only when the key exists and its value is a real number, so absent or NaN results
        /// never overwrite a cell with a value.
        /// </summary>
        private static void SetCellIfPresent(CellBinding cell, IDictionary<string, double> internalData, string xlsKey)
        {
            if (internalData.ContainsKey(xlsKey))
            {
                if (!double.IsNaN(internalData[xlsKey]))
                {
                    cell.CellNumber = internalData[xlsKey];
                }
            }
        }

        /// <summary>
        /// Returns the length along the chain up to a point inside the element whose id is
        /// elementId, with lengthOfNode as the fraction of that element. It returns NaN when no
        /// cluster contains the element.
        /// </summary>
        private static double AccumulateUntilNode(IDRDResultNonLinear result, int elementId, double lengthOfNode)
        {
            ElementFilter elementFilter = new ElementFilter();
            elementFilter.NodeId = elementId;

            // Elements come grouped into clusters, and the sum relies on each cluster's list order
            // being the order along the chain.
            Dictionary<int, IList<IFemElement1D>> femElementsClustered = FemXlsIO.GetFemElement1DSClusteredByBarIdNidNuid(result.StructureModel.Fem);

            foreach (var cluster in femElementsClustered)
            {
                IList<IFemElement1D> clusterElements = cluster.Value;
                // Only a cluster that contains a matching element is summed. The first Id match
                // found ends the search.
                if (clusterElements.Any(elementFilter.MatchesElement))
                {
                    double totalLength = 0d;
                    foreach (IFemElement1D femElement in cluster.Value)
                    {
                        if (femElement.Id == elementFilter.NodeId)
                        {
                            // Lengths of all elements before the match are added in full, plus a
                            // fraction of the matched one. With lengths 2, 3 and 4, the third one
                            // matching and lengthOfNode 0.5, the sum is 2 + 3 + 0.5 × 4 = 7.
                            totalLength += lengthOfNode * femElement.Length;
                            return totalLength;
                        }

                        totalLength += femElement.Length;
                    }
                }
            }

            // NaN signals that the element was not found, so callers must test for it rather than
            // treat it as a length.
            return double.NaN;
        }

        #endregion EXCEL
    }
}
