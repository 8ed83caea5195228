/*
 * Fills a spreadsheet sheet named "Cracks1D" with one row per evaluated bar position, working from
 * the results object that StaticHolder058.GetResultsForLoad(nonLinearResults, 0) returns. It first
 * gathers 1D results per reinforcement and 2D results per Wall2D member part, for the step
 * Increment and, when one exists, for an earlier failure step. Next it indexes the wall mesh nodes
 * and poly-element vertices by sorted X and Y coordinates. For each 1D result and each of its
 * positions, it builds a box around the bar and its embedment zones, finds the nodes and vertices
 * inside the box and walks the positions along the bar. At each of these it assembles position,
 * node, data and check values and calls SingletonHolder77.Calculate, then copies values from the
 * crackCheck dictionary into the row; one ResultOutputContext object is shared by every filter
 * predicate.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using SyneLin.DRDesign;
    using SyneLin.DRDesignCalculator.Check;
    using Singletons;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using IRD = SyneLin.DRDesign.IReinforcement2D;
    using P = System.Windows.Point;
    using RE1DR = SyneLin.DRDesignCalculator.Result.ResultElement1DReader;
    using RE1D = SyneLin.DRDesignCalculator.Result.ResultElement1D;
    using DE1D = SyneLin.DRDesignCalculator.Result.DataElement1D;
    using RE2DR = SyneLin.DRDesignCalculator.Result.ResultElement2DReader;
    using RE2D = SyneLin.DRDesignCalculator.Result.ResultElement2D;

    /// <summary>
    /// Class ResultOutputMakerXls.
    /// </summary>
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Writes the header row and then every data row of the sheet; when crackCheck is null,
        /// only the sheet name is set and the method returns. The reinforcements sequence is
        /// enumerated once at the collection loop and passed again to DrawerSentinel.GetRebarLines,
        /// so it must yield the same items both times. The row cursor starts at the header row and
        /// is incremented before each write, so data begins on row 2.
        /// </summary>
        private void FillCrackCheckSheet(ExcelSheet sheet, IEnumerable<IRD> reinforcements, CrackCheckValue1D crackCheck)
        {
            // Declared here and reused as the out target of several TryGetValue calls and as the
            // list being filled for a node or vertex, so its value always belongs to the most
            // recent lookup.
            IList<IAnalysisElemBase> elementList = null;
            List<RE1D> resultList = null, failureResultList = null;
            List<DE1D> dataList = null;
            List<RE2D> result2DList = null, failureResult2DList = null;
            Rect bounds = default(Rect);
            // Shared by the predicates passed to Where and FirstOrDefault below
            // (MatchesFirstResult, MatchesDataElement and the state objects that carry Context),
            // so each field must be assigned before the first predicate that reads it runs.
            ResultOutputContext context = new ResultOutputContext();
            // The name is set before the null check, so even an empty sheet is renamed.
            sheet.Name = "Cracks1D";
            if (crackCheck == null)
            {
                return;
            }
            // Header texts are literal strings in columns 1 to 36; the data rows below write the
            // same column numbers, so moving a header means changing the matching data write.
            sheet.Cells[1, 1].Value = "Analysis case";
            sheet.Cells[1, 2].Value = "Member 1";
            sheet.Cells[1, 3].Value = "Member 2";
            sheet.Cells[1, 4].Value = "Crack Check Element Ex.";
            sheet.Cells[1, 5].Value = "Crack Check Element";
            sheet.Cells[1, 6].Value = "Crack Check Element Rotation";
            sheet.Cells[1, 7].Value = "Surface Name";
            sheet.Cells[1, 8].Value = "Reinforcement Name";
            sheet.Cells[1, 9].Value = "Neighbors Name";
            sheet.Cells[1, 10].Value = "Reinforcement Diameter";
            sheet.Cells[1, 11].Value = "Reinforcement Spacing";
            sheet.Cells[1, 12].Value = "Reinforcement Concrete Cover";
            sheet.Cells[1, 13].Value = "Reinforcement Class";
            sheet.Cells[1, 14].Value = "Reinforcement Specification";
            sheet.Cells[1, 15].Value = "Position Element 1 X";
            sheet.Cells[1, 16].Value = "Position Element 1 Y";
            sheet.Cells[1, 17].Value = "Position Element 1 Z";
            sheet.Cells[1, 18].Value = "Position Element 2 X";
            sheet.Cells[1, 19].Value = "Position Element 2 Y";
            sheet.Cells[1, 20].Value = "Position Element 2 Z";
            sheet.Cells[1, 21].Value = "Position Check Element X";
            sheet.Cells[1, 22].Value = "Position Check Element Y";
            sheet.Cells[1, 23].Value = "Position Check Element Z";
            sheet.Cells[1, 24].Value = "Normal Stress";
            sheet.Cells[1, 25].Value = "Tau Stress";
            sheet.Cells[1, 26].Value = "Average Strain";
            sheet.Cells[1, 27].Value = "Remote Crack Spacing";
            sheet.Cells[1, 28].Value = "Crack Width";
            sheet.Cells[1, 29].Value = "Mean Crack Width";
            sheet.Cells[1, 30].Value = "Design Crack Width";
            sheet.Cells[1, 31].Value = "Limit Crack Width";
            sheet.Cells[1, 32].Value = "Steel Stress SLS";
            sheet.Cells[1, 33].Value = "Steel Stress ULS";
            sheet.Cells[1, 34].Value = "Required Tensile Reinforcement";
            sheet.Cells[1, 35].Value = "Utilization";
            sheet.Cells[1, 36].Value = "Analysis Model Type";
            // Row index of the last written row; it starts on the header row.
            int row = 1;
            // Set before any result filtering, because the filters that AddRange enumerates during
            // collection run immediately with this context.
            context.PointIndices = InternalHolder132.ToIndexSet(SingletonHolder1047.GetIndexMap(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))
                .Where(DelegateCache.Selectors.IsPointIndexEntry)
                .Select(DelegateCache.Selectors.PointIndexOf));
            // One list per result type, built up across all reinforcements; later code indexes
            // every type's list with the same resultIndex, so the lists for different types are
            // expected to line up entry by entry.
            IDictionary<RE1DR.ResultType, List<RE1D>> results1D = new Dictionary<RE1DR.ResultType, List<RE1D>>();
            // Stays null unless a failure step is found; it is either given its own dictionary
            // (failure step before Increment) or aliased to results1D (failure step equal to
            // Increment).
            IDictionary<RE1DR.ResultType, List<RE1D>> failureResults1D = null;
            IDictionary<DataType, List<DE1D>> dataElements1D = new Dictionary<DataType, List<DE1D>>();
            IDictionary<RE2DR.ResultType, List<RE2D>> results2D = new Dictionary<RE2DR.ResultType, List<RE2D>>();
            IDictionary<RE2DR.ResultType, List<RE2D>> failureResults2D = null;
            // A value of -1 means no usable failure step; it stays -1 when no failure subcases
            // exist or when the found number is greater than Increment.
            int failureIndex = -1;
            List<Tuple<RE1DR.ResultType, IList<Tuple<string, int>>>> variables1D;
            List<Tuple<DataType, IList<Tuple<string, int>>>> dataVariables;
            List<Tuple<RE2DR.ResultType, IList<Tuple<string, int>>>> variables2D;
            DRCalcCase calcCase;
            Dictionary<int, P> modelPoints, meshPoints;
            List<Tuple<int, double>> nodeXs, nodeYs, vertexXs, vertexYs;
            Dictionary<int, IList<IAnalysisElemBase>> nodeElements, vertexElements;
            List<CI.Geometry2D.IRegion2D> regions;
            double tolerance;
            CI.Geometry2D.IRegion2D region;
            IList<Tuple<int, P, Vector, Vector>> nodeTangents;
            IDictionary<NodeKey, Tuple<double, Vector>> nodeNormals;
            Dictionary<int, IList<P>> barPoints;
            Dictionary<IFemElement2D, double> elementWeights;
            IList<Tuple<NodeKey, P, Vector, double>> patternCoefficients;
            RE1DR.ResultType resultType1D;
            RE2DR.ResultType resultType2D;
            Dictionary<IAnalysisElemBase, int> element2DIndices;
            DataType dataType;
            Dictionary<IFemElement1D, int> element1DIndices;
            IDRModel2D model;
            double cornerOffset;
            Member2DAttribute memberAttribute;
            IDictionary<IFemElement1D, Tuple<double, double>> rebarLines;
            IDictionary<int, double> eccentricities;
            IRD currentReinforcement;
            // Subcase numbers of type Failure from the results; the choice of failure step below
            // depends only on this sequence and Increment.
            IEnumerable<int> failureSubcases = SingletonHolder1456.GetSubcaseNumbers(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), SubCaseType.Failure);
            int failureNumber;
            // Worked cases with Increment = 10: a found number of 7 sets failureIndex to 7 and
            // creates separate failure dictionaries; 10 sets failureIndex to 10 and leaves the
            // dictionaries null until they are aliased after collection; 12 leaves failureIndex at
            // -1, so no failure values are read.
            if (failureSubcases.Any())
            {
                failureNumber = MinIndexFinder.Find(failureSubcases);
                // Only a step at or before the current increment is kept as the failure index.
                if (failureNumber <= Increment)
                {
                    failureIndex = failureNumber;
                }
                // Separate failure dictionaries are needed only when the failure step differs from
                // Increment, because only then are failure values read at a different step.
                if (failureNumber < Increment)
                {
                    failureResults1D = new Dictionary<RE1DR.ResultType, List<RE1D>>();
                    failureResults2D = new Dictionary<RE2DR.ResultType, List<RE2D>>();
                }
            }
            // Maps a name to a (result type, int) pair; the filtered entries are grouped so that
            // each result type is requested once per reinforcement instead of once per name.
            IDictionary<string, Tuple<RE1DR.ResultType, int>> definitions1D = StaticHolder22.GetDefinitions1D(crackCheck);
            variables1D = new List<Tuple<RE1DR.ResultType, IList<Tuple<string, int>>>>();
            // Each group becomes one tuple of its key and the list of (name, Item2) pairs of its
            // entries, in the order the grouping yields them; an empty or fully filtered
            // dictionary leaves variables1D empty.
            using (IEnumerator<IGrouping<RE1DR.ResultType, KeyValuePair<string, Tuple<RE1DR.ResultType, int>>>> groupEnumerator = definitions1D
                       .Where(DelegateCache.Selectors.IsResult1DVariable)
                       .GroupBy(DelegateCache.Selectors.Result1DTypeOf)
                       .GetEnumerator())
                while (groupEnumerator.MoveNext())
                {
                    IGrouping<RE1DR.ResultType, KeyValuePair<string, Tuple<RE1DR.ResultType, int>>> group = groupEnumerator.Current;
                    IList<Tuple<string, int>> columns = new List<Tuple<string, int>>();
                    using (IEnumerator<KeyValuePair<string, Tuple<RE1DR.ResultType, int>>> itemEnumerator = group.GetEnumerator())
                        while (itemEnumerator.MoveNext())
                        {
                            KeyValuePair<string, Tuple<RE1DR.ResultType, int>> item = itemEnumerator.Current;
                            // Keeps the name and the integer from each definition; only the group
                            // key (Item1 of the tuple) is used by the shown collection code.
                            columns.Add(Tuple.Create(item.Key, item.Value.Item2));
                        }
                    Tuple<RE1DR.ResultType, IList<Tuple<string, int>>> variable = Tuple.Create(group.Key, columns);
                    variables1D.Add(variable);
                }
            // Built the same way as the 1D result groups, but keyed by DataType, and later used to
            // fetch data elements per reinforcement.
            IDictionary<string, Tuple<DataType, int>> dataDefinitions = InstanceHolder0612.GetDataDefinitions(crackCheck);
            dataVariables = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
            using (IEnumerator<IGrouping<DataType, KeyValuePair<string, Tuple<DataType, int>>>> groupEnumerator = dataDefinitions
                       .Where(DelegateCache.Selectors.IsDataVariable)
                       .GroupBy(DelegateCache.Selectors.DataTypeOf)
                       .GetEnumerator())
                while (groupEnumerator.MoveNext())
                {
                    IGrouping<DataType, KeyValuePair<string, Tuple<DataType, int>>> group = groupEnumerator.Current;
                    IList<Tuple<string, int>> columns = new List<Tuple<string, int>>();
                    using (IEnumerator<KeyValuePair<string, Tuple<DataType, int>>> itemEnumerator = group.GetEnumerator())
                        while (itemEnumerator.MoveNext())
                        {
                            KeyValuePair<string, Tuple<DataType, int>> item = itemEnumerator.Current;
                            columns.Add(Tuple.Create(item.Key, item.Value.Item2));
                        }
                    Tuple<DataType, IList<Tuple<string, int>>> variable = Tuple.Create(group.Key, columns);
                    dataVariables.Add(variable);
                }
            // For each reinforcement, every 1D result type and data type is fetched and appended
            // to the shared per-type lists, so the final list for a type holds the results of all
            // reinforcements in reinforcement order.
            using (IEnumerator<IRD> reinforcementEnumerator = reinforcements.GetEnumerator())
                while (reinforcementEnumerator.MoveNext())
                {
                    IRD reinforcement = reinforcementEnumerator.Current;
                    using (IEnumerator<Tuple<RE1DR.ResultType, IList<Tuple<string, int>>>> variableEnumerator = variables1D.GetEnumerator())
                        while (variableEnumerator.MoveNext())
                        {
                            Tuple<RE1DR.ResultType, IList<Tuple<string, int>>> variable = variableEnumerator.Current;
                            // Values at step Increment; a null return skips this type for this
                            // reinforcement and leaves no list entry for it.
                            IEnumerable<RE1D> values = InstanceHolder1214.GetCheckValues1D(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), variable.Item1, reinforcement, Increment);
                            IEnumerable<RE1D> filtered = null;
                            if (values != null)
                            {
                                // AddRange below enumerates this filter at once, so
                                // MatchesFirstResult sees the context as it is at this point,
                                // before Model and MemberSpan are assigned further down.
                                filtered = values.Where(context.MatchesFirstResult);
                                if (filtered != null)
                                {
                                    if (!results1D.TryGetValue(variable.Item1, out resultList))
                                    {
                                        resultList = new List<RE1D>();
                                        results1D[variable.Item1] = resultList;
                                    }
                                    resultList.AddRange(filtered);
                                }
                            }
                            // Failure values are read only for a failure step strictly before
                            // Increment; in that case failureResults1D was created above, so the
                            // lookup on it cannot meet a null dictionary.
                            if (failureIndex > -1 && failureIndex < Increment)
                            {
                                values = InstanceHolder1214.GetCheckValues1D(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), variable.Item1, reinforcement, failureIndex);
                                filtered = null;
                                if (values != null)
                                {
                                    filtered = values.Where(context.MatchesSecondResult);
                                    if (filtered != null)
                                    {
                                        // Failure lists are grouped by the same result type keys
                                        // as the step lists, so the two dictionaries can later be
                                        // indexed with the same type and resultIndex.
                                        if (!failureResults1D.TryGetValue(variable.Item1, out failureResultList))
                                        {
                                            failureResultList = new List<RE1D>();
                                            failureResults1D[variable.Item1] = failureResultList;
                                        }
                                        failureResultList.AddRange(filtered);
                                    }
                                }
                            }
                        }
                    // Data elements are fetched without a step argument, so they are the same for
                    // the current and the failure step.
                    using (IEnumerator<Tuple<DataType, IList<Tuple<string, int>>>> dataEnumerator = dataVariables.GetEnumerator())
                        while (dataEnumerator.MoveNext())
                        {
                            Tuple<DataType, IList<Tuple<string, int>>> dataVariable = dataEnumerator.Current;
                            // The dataElements1D lists built here are later indexed through
                            // element1DIndices, which is built from the first data type only, so
                            // every data type's list is expected to hold the same elements in the
                            // same order.
                            IEnumerable<DE1D> data = DataElement1DFilter.GetCheckData1D(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), dataVariable.Item1, reinforcement);
                            IEnumerable<DE1D> filteredData = null;
                            if (data != null)
                            {
                                filteredData = data.Where(context.MatchesDataElement);
                                if (filteredData != null)
                                {
                                    if (!dataElements1D.TryGetValue(dataVariable.Item1, out dataList))
                                    {
                                        dataList = new List<DE1D>();
                                        dataElements1D[dataVariable.Item1] = dataList;
                                    }
                                    dataList.AddRange(filteredData);
                                }
                            }
                        }
                }
            // The 2D definitions are grouped exactly like the 1D ones, giving one entry per 2D
            // result type.
            IDictionary<string, Tuple<RE2DR.ResultType, int>> definitions2D = ProtectedHolder105.GetDefinitions2D(crackCheck);
            variables2D = new List<Tuple<RE2DR.ResultType, IList<Tuple<string, int>>>>();
            using (IEnumerator<IGrouping<RE2DR.ResultType, KeyValuePair<string, Tuple<RE2DR.ResultType, int>>>> groupEnumerator = definitions2D
                       .Where(DelegateCache.Selectors.IsResult2DVariable)
                       .GroupBy(DelegateCache.Selectors.Result2DTypeOf)
                       .GetEnumerator())
                while (groupEnumerator.MoveNext())
                {
                    IGrouping<RE2DR.ResultType, KeyValuePair<string, Tuple<RE2DR.ResultType, int>>> group = groupEnumerator.Current;
                    IList<Tuple<string, int>> columns = new List<Tuple<string, int>>();
                    using (IEnumerator<KeyValuePair<string, Tuple<RE2DR.ResultType, int>>> itemEnumerator = group.GetEnumerator())
                        while (itemEnumerator.MoveNext())
                        {
                            KeyValuePair<string, Tuple<RE2DR.ResultType, int>> item = itemEnumerator.Current;
                            columns.Add(Tuple.Create(item.Key, item.Value.Item2));
                        }
                    Tuple<RE2DR.ResultType, IList<Tuple<string, int>>> variable = Tuple.Create(group.Key, columns);
                    variables2D.Add(variable);
                }
            // Only member parts that are Wall2D supply 2D results; unlike the 1D path, the values
            // are appended without a context filter.
            using (IEnumerator<Wall2D> wallEnumerator = InstanceHolder0015.GetMemberParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))).OfType<Wall2D>().GetEnumerator())
                while (wallEnumerator.MoveNext())
                {
                    Wall2D wall = wallEnumerator.Current;
                    using (IEnumerator<Tuple<RE2DR.ResultType, IList<Tuple<string, int>>>> variableEnumerator = variables2D.GetEnumerator())
                        while (variableEnumerator.MoveNext())
                        {
                            Tuple<RE2DR.ResultType, IList<Tuple<string, int>>> variable = variableEnumerator.Current;
                            // Values at step Increment for this wall and type, appended to the
                            // shared list for the type; a null return adds nothing.
                            IEnumerable<RE2D> values = SingletonHolder0943.GetCheckValues2D(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), variable.Item1, wall, Increment);
                            if (values != null)
                            {
                                if (!results2D.TryGetValue(variable.Item1, out result2DList))
                                {
                                    result2DList = new List<RE2D>();
                                    results2D[variable.Item1] = result2DList;
                                }
                                result2DList.AddRange(values);
                            }
                            // Same failure rule as for 1D results: only a failure step strictly
                            // before Increment reads a second set of values.
                            if (failureIndex > -1 && failureIndex < Increment)
                            {
                                values = SingletonHolder0943.GetCheckValues2D(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), variable.Item1, wall, failureIndex);
                                if (values != null)
                                {
                                    if (!failureResults2D.TryGetValue(variable.Item1, out failureResult2DList))
                                    {
                                        failureResult2DList = new List<RE2D>();
                                        failureResults2D[variable.Item1] = failureResult2DList;
                                    }
                                    failureResult2DList.AddRange(values);
                                }
                            }
                        }
                }
            // When the failure step equals Increment, the failure dictionaries become the very
            // same dictionaries as the step results, so later failure lookups read the step values
            // and never meet null dictionaries.
            if (failureIndex == Increment)
            {
                failureResults1D = results1D;
                failureResults2D = results2D;
            }
            // Kept for the SingletonHolder77.Calculate call made for every row.
            calcCase = DeltaStamp.GetCalcCase(StaticHolder058.GetResultsForLoad(nonLinearResults, 0));
            context.Model = HarborToken.GetAttachments(StaticHolder058.GetResultsForLoad(nonLinearResults, 0));
            context.MemberSpan = GetMemberSpan(StaticHolder058.GetResultsForLoad(nonLinearResults, 0));
            // Runs after all results are collected and before the geometry and row loops that end
            // in SingletonHolder77.Calculate.
            CrackCheckPreparer.Prepare(crackCheck);
            // Keyed by node index; the node-collection loops below index this dictionary directly,
            // so a node index missing here throws KeyNotFoundException.
            modelPoints = SelfHolder081.ToModelSpace(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))
                .ToDictionary(DelegateCache.Selectors.VertexIndexOf, DelegateCache.Selectors.VertexPointOf);
            // Keyed by vertex id; used for poly-element vertices and for the start and end points
            // of every 1D result, so each such id must be present.
            meshPoints = ElmLedger.GetVertices(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))
                .ToDictionary(DelegateCache.Selectors.VertexIdOf, DelegateCache.Selectors.VertexToPoint);
            nodeXs = new List<Tuple<int, double>>();
            nodeYs = new List<Tuple<int, double>>();
            vertexXs = new List<Tuple<int, double>>();
            vertexYs = new List<Tuple<int, double>>();
            nodeElements = new Dictionary<int, IList<IAnalysisElemBase>>();
            vertexElements = new Dictionary<int, IList<IAnalysisElemBase>>();
            // Registers the corner nodes of each 2D element that ElementMatcher accepts and whose
            // first matching member part is a Wall2D; each node index gets one coordinate entry in
            // nodeXs and nodeYs, however many elements share it.
            using (IEnumerator<IFemElement2D> elementEnumerator = InstanceHolder0687.GetElements2D(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0))).GetEnumerator())
                while (elementEnumerator.MoveNext())
                {
                    WallBoundaryState boundaryState = new WallBoundaryState();
                    boundaryState.Context = context;
                    boundaryState.Element = elementEnumerator.Current;
                    // Uses context.Model, which was assigned above, so this loop must stay after
                    // that assignment.
                    if (Singletons.ElementMatcher.Matches(boundaryState.Context.Model, boundaryState.Element))
                    {
                        // The cast check is done on the first member part that MatchesMemberPart
                        // accepts; if that first match is not a Wall2D, the element is skipped
                        // even if a later part would be.
                        if (InstanceHolder0015.GetMemberParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))).FirstOrDefault(boundaryState.MatchesMemberPart) is Wall2D)
                        {
                            // Four corners when HasExtraNode is true, otherwise three; corner
                            // numbers 0 to 3 or 0 to 2 are passed to GetSubdomainIndex.
                            for (int corner = 0; corner < (ElementHasExtra.HasExtraNode(boundaryState.Element) ? 4 : 3); ++corner)
                            {
                                int nodeIndex = SingletonHolder0776.GetSubdomainIndex(boundaryState.Element, corner);
                                if (!nodeElements.TryGetValue(nodeIndex, out elementList))
                                {
                                    elementList = new List<IAnalysisElemBase>();
                                    nodeElements[nodeIndex] = elementList;
                                    // Coordinates are recorded only the first time a node index
                                    // appears, which keeps nodeXs and nodeYs free of duplicate
                                    // indices.
                                    P nodePoint = modelPoints[nodeIndex];
                                    nodeXs.Add(Tuple.Create(nodeIndex, nodePoint.X));
                                    nodeYs.Add(Tuple.Create(nodeIndex, nodePoint.Y));
                                }
                                // Every element touching the node is appended, so a node shared by
                                // three elements ends with a list of three.
                                elementList.Add(boundaryState.Element);
                            }
                        }
                    }
                }
            // Poly elements add one node from Marker005.GetSubdomainIndex and all indices from
            // SingletonHolder017.GetIndices; the latter go into the separate vertex tables with
            // mesh coordinates.
            using (IEnumerator<IFemElement2DPoly> polyEnumerator = FenRegistry.GetPolyElements(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0))).GetEnumerator())
                while (polyEnumerator.MoveNext())
                {
                    WallNodeState nodeState = new WallNodeState();
                    nodeState.Context = context;
                    nodeState.Element = polyEnumerator.Current;
                    if (Singletons.ElementMatcher.Matches(nodeState.Context.Model, nodeState.Element))
                    {
                        if (InstanceHolder0015.GetMemberParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))).FirstOrDefault(nodeState.MatchesMemberPart) is Wall2D)
                        {
                            // This node may already exist from the 2D element loop; in that case
                            // only the element is appended and no second coordinate entry is made.
                            int nodeIndex = Marker005.GetSubdomainIndex(nodeState.Element);
                            P point;
                            if (!nodeElements.TryGetValue(nodeIndex, out elementList))
                            {
                                elementList = new List<IAnalysisElemBase>();
                                nodeElements[nodeIndex] = elementList;
                                point = modelPoints[nodeIndex];
                                nodeXs.Add(Tuple.Create(nodeIndex, point.X));
                                nodeYs.Add(Tuple.Create(nodeIndex, point.Y));
                            }
                            elementList.Add(nodeState.Element);
                            // Reuses elementList as the out target, so after this loop it refers
                            // to the last vertex list touched, not to the node list.
                            using (IEnumerator<int> indexEnumerator = SingletonHolder017.GetIndices(nodeState.Element).GetEnumerator())
                                while (indexEnumerator.MoveNext())
                                {
                                    int vertexIndex = indexEnumerator.Current;
                                    if (!vertexElements.TryGetValue(vertexIndex, out elementList))
                                    {
                                        elementList = new List<IAnalysisElemBase>();
                                        vertexElements[vertexIndex] = elementList;
                                        // Vertex coordinates come from meshPoints, while node
                                        // coordinates come from modelPoints.
                                        P vertexPoint = meshPoints[vertexIndex];
                                        vertexXs.Add(Tuple.Create(vertexIndex, vertexPoint.X));
                                        vertexYs.Add(Tuple.Create(vertexIndex, vertexPoint.Y));
                                    }
                                    elementList.Add(nodeState.Element);
                                }
                        }
                    }
                }
            // The lists are replaced by ordered copies; HasOverlap returns start and end positions
            // that are passed back with these same lists to GetNodesInBoundingBox, so the lists
            // must not be reordered or changed after this point.
            nodeXs = nodeXs.OrderBy(DelegateCache.Selectors.NodeXKey).ToList();
            nodeYs = nodeYs.OrderBy(DelegateCache.Selectors.NodeYKey).ToList();
            vertexXs = vertexXs.OrderBy(DelegateCache.Selectors.VertexXKey).ToList();
            vertexYs = vertexYs.OrderBy(DelegateCache.Selectors.VertexYKey).ToList();
            // One region per Wall2D member part, united into a single region below.
            regions = new List<CI.Geometry2D.IRegion2D>();
            using (IEnumerator<Wall2D> wallEnumerator = InstanceHolder0015.GetMemberParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))).OfType<Wall2D>().GetEnumerator())
                while (wallEnumerator.MoveNext())
                {
                    Wall2D wall = wallEnumerator.Current;
                    regions.Add(WallGeometryGetter.GetRegion(wall));
                }
            // This tolerance widens every bar box below and is passed to the neighbour search and
            // to GetPositionsAlongBar.
            tolerance = InstanceHolder0847.GetTolerance(SingletonHolder0526.GetMesh(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0))));
            // Arguments true, null and null are passed as they stand; the result is the region
            // used for tangents and for pattern coefficients.
            region = SingletonHolder087.UniteRegions(regions, true, null, null);
            // Each tuple holds an index, a position and two vectors; only the positions are passed
            // on to the neighbour search.
            nodeTangents = SingletonHolder0566.GetNodePositionsAndTangents(region, true);
            nodeNormals = null;
            // When no tangents are returned, or the list is empty, nodeNormals stays null and is
            // passed as null to GetNodePatternCoefficients.
            if (nodeTangents != null)
            {
                if (nodeTangents.Count > 0)
                {
                    // Neighbours are looked up from the tangent positions with both point tables
                    // and the mesh tolerance, and the normals built from them use step Increment.
                    IDictionary<NodeKey, IList<Tuple<NodeKey, IList<IAnalysisElemBase>>>> neighbours = InstanceHolder1232.GetNeighbouringNodes(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), nodeTangents.Select(DelegateCache.Selectors.PositionOf).ToList(), modelPoints, meshPoints, tolerance);
                    nodeNormals = NodeNormalBuilder.GetNodeNormalVectors(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), neighbours, Increment, modelPoints, meshPoints);
                }
            }
            // Both start empty and are passed into GetPositionsAlongBar for every row, so whatever
            // that call stores in them carries over from one bar to the next.
            barPoints = new Dictionary<int, IList<P>>();
            elementWeights = new Dictionary<IFemElement2D, double>();
            // Computed once and used only to build rebarLines.
            patternCoefficients = SingletonHolder1446.GetNodePatternCoefficients(nodeNormals, region, modelPoints, meshPoints);
            // The first key of each dictionary is the reference type used for counting and
            // indexing; First throws InvalidOperationException when no 1D or no 2D result type was
            // collected.
            resultType1D = results1D.Keys.First();
            resultType2D = results2D.Keys.First();
            element2DIndices = new Dictionary<IAnalysisElemBase, int>();
            // Maps each element of the first 2D type's list to its index; a duplicate element
            // makes Add throw ArgumentException, and the index is reused for every 2D type.
            for (int index2D = 0; index2D < results2D[resultType2D].Count; index2D++)
            {
                element2DIndices.Add(Holder069.GetElement(results2D[resultType2D][index2D]), index2D);
            }
            // The first data type is the reference; First throws when no data elements were
            // collected.
            dataType = dataElements1D.Keys.First();
            element1DIndices = new Dictionary<IFemElement1D, int>();
            // Maps each 1D element to its position in the first data type's list; the same
            // position is then read from every data type's list.
            for (int index1D = 0; index1D < dataElements1D[dataType].Count; index1D++)
            {
                element1DIndices.Add(StaticHolder112.GetElement(dataElements1D[dataType][index1D]), index1D);
            }
            // Fetched once here, but several later calls still fetch the model again through
            // MoorKeeper.GetModel.
            model = MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0));
            cornerOffset = 0d;
            // The direct cast to Model2DBase throws InvalidCastException for any other model base;
            // when the attribute is missing, the corner offset stays 0.
            memberAttribute = ((Model2DBase)InstanceHolder1017.GetModelBase(model)).GetAttribute<Member2DAttribute>();
            if (memberAttribute != null)
            {
                cornerOffset = SingletonHolder1302.GetCornerOffset(memberAttribute);
            }
            // Keyed by 1D element; a key present here makes the row use the rebar-line value for
            // two check values and adds a third value of 1.
            rebarLines = DrawerSentinel.GetRebarLines(patternCoefficients, reinforcements, InstanceHolder532.GetLength(InstanceHolder232.GetSettings(model)), meshPoints, StaticHolder058.GetResultsForLoad(nonLinearResults, 0), element1DIndices, dataElements1D, crackCheck, context.PointIndices, cornerOffset);
            // Runs once, after rebarLines is built and before the row loop.
            SingletonHolder0113.Execute();
            CrackCheckResetter.Reset();
            // Eccentricities are cached per reinforcement: they are recomputed only when a row's
            // reinforcement differs by reference from the previous row's.
            eccentricities = null;
            currentReinforcement = null;
            // One pass per entry of the first 1D result type; the same resultIndex is then read
            // from every other 1D type and from the failure lists, so those lists must be at least
            // as long.
            for (int resultIndex = 0; resultIndex < results1D[resultType1D].Count; resultIndex++)
            {
                ResultRowState rowState = new ResultRowState();
                rowState.Context = context;
                rowState.ResultIndex = results1D[resultType1D][resultIndex];
                // The first reinforcement that MatchesReinforcement accepts for this result; rows
                // that find none get null as reinforcement and an empty name in column 2.
                IRD reinforcement = Holder0953.GetReinforcements(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))).FirstOrDefault(rowState.MatchesReinforcement);
                // Example: results ordered A, A, B, A recompute eccentricities three times (A, B,
                // A), so keeping results grouped by reinforcement saves work without changing the
                // values.
                if (currentReinforcement != reinforcement)
                {
                    eccentricities = InternalHolder052.GetEccentricities(reinforcement, DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)));
                    currentReinforcement = reinforcement;
                }
                // Start and end vertex ids of the result's element are looked up in meshPoints and
                // throw KeyNotFoundException when absent.
                P start = meshPoints[ElementMaterialAccessor1D.GetStartVertex(ElementKeyGetter.GetKey(rowState.ResultIndex))];
                P end = meshPoints[InstanceHolder0264.GetEndVertex(ElementKeyGetter.GetKey(rowState.ResultIndex))];
                // A zero-length bar gives NaN components after Normalize, and these spread into
                // the box corners below.
                Vector direction = end - start;
                Vector unitDirection = direction;
                unitDirection.Normalize();
                // Passed by ref into GetPositionsAlongBar, so that call may move this point for
                // the current position loop.
                P middle = start + direction / 2d;
                // The normal comes from Holder1383.GetNormal and is normalised so that zone
                // offsets below are applied in plain length units.
                Vector normal = Holder144.ToVector(Holder1383.GetNormal(direction));
                normal.Normalize();
                // The WPF Rect built from two points is the smallest axis-aligned box holding both
                // ends; the zone loop then widens it with Union.
                bounds = new Rect(start, end);
                IList<IEmbedmentZone> zones = null;
                // Zones come from the first data element that MatchesDataElement accepts for this
                // reinforcement; the as cast passes null to GetBondZones when that element is not
                // a DataBondLimitElement1D.
                DE1D dataElement = Holder1452.GetDataElements(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), reinforcement).FirstOrDefault(rowState.MatchesDataElement);
                if (dataElement != null)
                {
                    zones = WaveformTableToken.GetBondZones(dataElement as DataBondLimitElement1D);
                }
                else
                {
                    // With no data element, a single zone from EmbedmentZoneFactory.Create(0.5,
                    // 0d, 0d) is used, so the zone loop runs once and ends at the far end of the
                    // bar.
                    List<IEmbedmentZone> defaultZones = new List<IEmbedmentZone>();
                    defaultZones.Add(EmbedmentZoneFactory.Create(0.5, 0d, 0d));
                    zones = defaultZones;
                }
                // Bar start, full direction vector and zones are bundled for GetPositionsAlongBar.
                Tuple<Tuple<P, Vector>, IList<IEmbedmentZone>> barGeometry = Tuple.Create(Tuple.Create(start, direction), zones);
                int startX, endX, startY, endY;
                IList<int> nodeIndices, vertexIndices;
                int zoneIndex;
                double zoneBoundary;
                P zonePoint, edgePoint, cornerPoint;
                // Each zone adds two points, one at its upper and one at its lower normal offset,
                // at the zone's far boundary; the first zone also adds two points at the bar
                // start.
                for (zoneIndex = 0; zoneIndex < zones.Count; zoneIndex++)
                {
                    // The start corners are moved back by the tolerance along the bar and outward
                    // by the tolerance past the offsets, so nodes lying exactly at the bar start
                    // still fall inside the box.
                    if (zoneIndex == 0)
                    {
                        P origin = start - unitDirection * tolerance;
                        cornerPoint = origin + normal * (SingletonHolder0255.GetUpperOffset(zones[zoneIndex]) + tolerance);
                        bounds.Union(cornerPoint);
                        cornerPoint = origin + normal * (SelfHolder098.GetLowerOffset(zones[zoneIndex]) - tolerance);
                        bounds.Union(cornerPoint);
                    }
                    // The boundary is a fraction of the bar vector; the last zone ends at 1, the
                    // bar end.
                    zoneBoundary = 1d;
                    // Between two zones the boundary is the midpoint of their positions: positions
                    // 0.2 and 0.6 give (0.2 + 0.6) / 2 = 0.4, so the first zone's points lie at
                    // start + 0.4 × direction.
                    if (zoneIndex < zones.Count - 1)
                    {
                        zoneBoundary = (InstanceHolder0552.GetPosition(zones[zoneIndex]) + InstanceHolder0552.GetPosition(zones[zoneIndex + 1])) / 2d;
                    }
                    // Example: for a bar from (0,0) to (10,0) and a boundary of 0.4, this point is
                    // (4,0).
                    zonePoint = start + direction * zoneBoundary;
                    // Only the last zone is pushed past the bar end by the tolerance, matching the
                    // push before the start for the first zone.
                    if (zoneIndex == zones.Count - 1)
                    {
                        zonePoint = zonePoint + unitDirection * tolerance;
                    }
                    // Upper offsets are widened by +tolerance and lower offsets by -tolerance, so
                    // the box grows on both sides of the bar.
                    edgePoint = zonePoint + normal * (SingletonHolder0255.GetUpperOffset(zones[zoneIndex]) + tolerance);
                    bounds.Union(edgePoint);
                    edgePoint = zonePoint + normal * (SelfHolder098.GetLowerOffset(zones[zoneIndex]) - tolerance);
                    bounds.Union(edgePoint);
                }
                // Reset before each search so that a failed overlap test leaves no positions from
                // the previous search.
                startX = -1;
                endX = -1;
                startY = -1;
                endY = -1;
                // X is searched from TopLeft.X to TopRight.X and Y from TopLeft.Y to BottomLeft.Y,
                // which in a WPF Rect are the minimum and maximum of each axis; both axes must
                // overlap, otherwise no nodes are taken.
                if (InstanceHolder1135.HasOverlap(nodeXs, bounds.TopLeft.X, bounds.TopRight.X, out startX, out endX) &&
                        InstanceHolder1135.HasOverlap(nodeYs, bounds.TopLeft.Y, bounds.BottomLeft.Y, out startY, out endY))
                {
                    nodeIndices = InstanceHolder0334.GetNodesInBoundingBox(nodeXs, startX, endX, nodeYs, startY, endY);
                }
                else
                {
                    nodeIndices = null;
                }
                startX = -1;
                endX = -1;
                startY = -1;
                endY = -1;
                // The same box search is run on the vertex tables; a row may find nodes, vertices,
                // both or neither.
                if (InstanceHolder1135.HasOverlap(vertexXs, bounds.TopLeft.X, bounds.TopRight.X, out startX, out endX) &&
                        InstanceHolder1135.HasOverlap(vertexYs, bounds.TopLeft.Y, bounds.BottomLeft.Y, out startY, out endY))
                {
                    vertexIndices = InstanceHolder0334.GetNodesInBoundingBox(vertexXs, startX, endX, vertexYs, startY, endY);
                }
                else
                {
                    vertexIndices = null;
                }
                // The position count is taken from the first result type's entry; every other type
                // and the failure lists are read at the same position index.
                for (int positionIndex = 0; positionIndex < SingletonHolder015.GetCount(InstanceHolder37.GetPositions(results1D[resultType1D][resultIndex])); positionIndex++)
                {
                    // Positions where neither nodes nor vertices lie in the box produce no row.
                    if (nodeIndices != null || vertexIndices != null)
                    {
                        IDictionary<RE1DR.ResultType, ResultElement1DPosition> positions = new Dictionary<RE1DR.ResultType, ResultElement1DPosition>();
                        // Stays null when there are no failure results, and Calculate then
                        // receives null failure positions.
                        IDictionary<RE1DR.ResultType, ResultElement1DPosition> failurePositions = failureResults1D != null ? new Dictionary<RE1DR.ResultType, ResultElement1DPosition>() : null;
                        IDictionary<DataType, DE1D> dataByType;
                        int dataIndex;
                        // Collects the same position index from each 1D result type; Add cannot
                        // meet a duplicate, because each key of the dictionary is visited once.
                        foreach (RE1DR.ResultType type in results1D.Keys)
                        {
                            positions.Add(type, SingletonHolder1142.GetAt(InstanceHolder37.GetPositions(results1D[type][resultIndex]), positionIndex));
                            if (failureResults1D != null)
                            {
                                failurePositions.Add(type, SingletonHolder1142.GetAt(InstanceHolder37.GetPositions(failureResults1D[type][resultIndex]), positionIndex));
                            }
                        }
                        // Called with the result element's index and the coordinate of the
                        // reference type's position before the positions along the bar are
                        // produced.
                        AccumulateUntilNode(StaticHolder058.GetResultsForLoad(nonLinearResults, 0), BushIndexLookup2.GetIndex(ElementKeyGetter.GetKey(rowState.ResultIndex)), PositionCoordinateReader.GetCoordinate(SingletonHolder1142.GetAt(InstanceHolder37.GetPositions(results1D[resultType1D][resultIndex]), positionIndex)));
                        // Rebuilt for every position, although its contents depend only on the
                        // result element.
                        dataByType = new Dictionary<DataType, DE1D>();
                        // Throws KeyNotFoundException when this result's element is not in the
                        // first data type's list.
                        dataIndex = element1DIndices[ElementKeyGetter.GetKey(rowState.ResultIndex)];
                        foreach (DataType type in dataElements1D.Keys)
                        {
                            dataByType.Add(type, dataElements1D[type][dataIndex]);
                        }
                        // Each yielded tuple gives one spreadsheet row: Item3 is the 2D element
                        // used to look up 2D nodes, and Item4 is the fallback for two check
                        // values.
                        using (IEnumerator<Tuple<int, bool, IAnalysisElemBase, double>> positionEnumerator = DrawingSurfaceToken.GetPositionsAlongBar(barPoints, nodeIndices, vertexIndices, StaticHolder058.GetResultsForLoad(nonLinearResults, 0), nodeElements, vertexElements, modelPoints, meshPoints, elementWeights, ref middle, Increment, barGeometry, tolerance).GetEnumerator())
                            while (positionEnumerator.MoveNext())
                            {
                                ResultCellState cellState = new ResultCellState();
                                cellState.ReinforcementContext = rowState;
                                cellState.Position = positionEnumerator.Current;
                                Result2DRowState row2DState = new Result2DRowState();
                                row2DState.PositionContext = cellState;
                                // This element must be in element2DIndices, which was built from
                                // the first 2D result type; otherwise the next lookup throws
                                // KeyNotFoundException.
                                row2DState.ElementNumber = row2DState.PositionContext.Position.Item3;
                                IDictionary<RE2DR.ResultType, ResultElement2DNode> nodes = new Dictionary<RE2DR.ResultType, ResultElement2DNode>();
                                // Like the 1D failure positions, this stays null when there are no
                                // failure results.
                                IDictionary<RE2DR.ResultType, ResultElement2DNode> failureNodes = failureResults2D != null ? new Dictionary<RE2DR.ResultType, ResultElement2DNode>() : null;
                                int element2DIndex = element2DIndices[row2DState.ElementNumber];
                                MemberPart2D memberPart;
                                IDictionary<string, double> checkValues;
                                double eccentricity;
                                string text;
                                // For each 2D type, the node taken is the first one that the
                                // position context matches, or null when none matches; the failure
                                // node uses MatchesSecondNode.
                                foreach (RE2DR.ResultType type in results2D.Keys)
                                {
                                    nodes.Add(type, SingletonHolder0786.GetNodes(results2D[type][element2DIndex]).FirstOrDefault(row2DState.PositionContext.MatchesFirstNode));
                                    if (failureResults2D != null)
                                    {
                                        failureNodes.Add(type, SingletonHolder0786.GetNodes(failureResults2D[type][element2DIndex]).FirstOrDefault(row2DState.PositionContext.MatchesSecondNode));
                                    }
                                }
                                // The member part passed to Calculate is the first MemberPart2D
                                // that MatchesMemberPart2D accepts, or null.
                                memberPart = InstanceHolder0015.GetMemberParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))).OfType<MemberPart2D>().FirstOrDefault(row2DState.MatchesMemberPart2D);
                                checkValues = new Dictionary<string, double>();
                                // Each name from GetCheckValueNames gets a value for this result
                                // element and 2D element; the fixed entries added after this loop
                                // use Add too, so a name returned here that equals one of their
                                // keys makes Add throw ArgumentException.
                                foreach (string name in SimpleChip.GetCheckValueNames(crackCheck))
                                {
                                    checkValues.Add(name, Holder0782.GetValue(DictionaryValueGetter.FindNodePoint(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)), ElementKeyGetter.GetKey(row2DState.PositionContext.ReinforcementContext.ResultIndex), row2DState.ElementNumber, name));
                                }
                                // Looks up a value in the cached eccentricities of the current
                                // reinforcement by the result element's index.
                                eccentricity = MaxCrackWidthFinder.Find(eccentricities, BushIndexLookup2.GetIndex(ElementKeyGetter.GetKey(row2DState.PositionContext.ReinforcementContext.ResultIndex)));
                                // The entry keyed by text 7635 below is the same setting length
                                // that was passed to GetRebarLines.
                                checkValues.Add(ResourceStrings.GetText(7616), eccentricity);
                                checkValues.Add(ResourceStrings.GetText(7635), InstanceHolder532.GetLength(InstanceHolder232.GetSettings(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))));
                                // Boolean settings are passed as 1 or 0 because the dictionary
                                // holds only doubles.
                                checkValues.Add(ResourceStrings.GetText(7648), Holder0612.IsEnabled(InstanceHolder232.GetSettings(MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)))) ? 1 : 0);
                                checkValues.Add(ResourceStrings.GetText(7671), SingletonHolder062.IsActive(InstanceHolder232.GetSettings(model)) ? 1 : 0);
                                // With a rebar line, two entries take its value and a third flag
                                // is set to 1; without one, both entries take Item4 of the
                                // position and the flag entry is left out.
                                if (rebarLines.ContainsKey(ElementKeyGetter.GetKey(row2DState.PositionContext.ReinforcementContext.ResultIndex)))
                                {
                                    checkValues.Add(ResourceStrings.GetText(7692), RebarLineValueReader.GetValue(rebarLines[ElementKeyGetter.GetKey(row2DState.PositionContext.ReinforcementContext.ResultIndex)]));
                                    checkValues.Add(ResourceStrings.GetText(7705), RebarLineValueReader.GetValue(rebarLines[ElementKeyGetter.GetKey(row2DState.PositionContext.ReinforcementContext.ResultIndex)]));
                                    checkValues.Add(ResourceStrings.GetText(7722), 1d);
                                }
                                else
                                {
                                    // Item4 of the position tuple is the fallback for both
                                    // entries.
                                    checkValues.Add(ResourceStrings.GetText(7692), row2DState.PositionContext.Position.Item4);
                                    checkValues.Add(ResourceStrings.GetText(7705), row2DState.PositionContext.Position.Item4);
                                }
                                // Called once per position; the row cells below are read from
                                // StaticAnchor.GetValues(crackCheck) after this call, so each row
                                // reflects the state of that dictionary right after Calculate for
                                // this position.
                                SingletonHolder77.Calculate(crackCheck, positions, nodes, failurePositions, failureNodes, dataByType, memberPart, reinforcement, MoorKeeper.GetModel(StaticHolder058.GetResultsForLoad(nonLinearResults, 0)), calcCase, checkValues);
                                // Advances before writing, so the first data row is row 2 under
                                // the header row.
                                row++;
                                // Column 1 holds the index of the 1D result element and column 3
                                // that of the 2D element at this position.
                                sheet.Cells[row, 1].NumberValue = BushIndexLookup2.GetIndex(ElementKeyGetter.GetKey(row2DState.PositionContext.ReinforcementContext.ResultIndex));
                                // A null or empty name is written as an empty string.
                                sheet.Cells[row, 2].Value = string.IsNullOrEmpty(ProtectedHolder054.GetName(reinforcement)) ? "" : ProtectedHolder054.GetName(reinforcement);
                                sheet.Cells[row, 3].NumberValue = BushIndexLookup2.GetIndex(row2DState.ElementNumber);
                                sheet.Cells[row, 4].NumberValue = BarPositionReader.GetValue(row2DState.PositionContext.Position);
                                // Columns 5 to 34 are each filled through SetCellIfPresent with a
                                // key from ResourceStrings; text 7635 and 7692 are the same keys
                                // that were put into checkValues above.
                                SetCellIfPresent(sheet.Cells[row, 5], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(2717));
                                SetCellIfPresent(sheet.Cells[row, 6], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7735));
                                SetCellIfPresent(sheet.Cells[row, 7], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7740));
                                SetCellIfPresent(sheet.Cells[row, 8], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7751));
                                SetCellIfPresent(sheet.Cells[row, 9], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7756));
                                SetCellIfPresent(sheet.Cells[row, 10], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7635));
                                SetCellIfPresent(sheet.Cells[row, 11], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7769));
                                SetCellIfPresent(sheet.Cells[row, 12], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7778));
                                SetCellIfPresent(sheet.Cells[row, 13], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7692));
                                SetCellIfPresent(sheet.Cells[row, 14], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7787));
                                SetCellIfPresent(sheet.Cells[row, 15], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7798));
                                SetCellIfPresent(sheet.Cells[row, 16], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7803));
                                SetCellIfPresent(sheet.Cells[row, 17], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7812));
                                SetCellIfPresent(sheet.Cells[row, 18], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7827));
                                SetCellIfPresent(sheet.Cells[row, 19], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7830));
                                SetCellIfPresent(sheet.Cells[row, 20], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7835));
                                SetCellIfPresent(sheet.Cells[row, 21], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7838));
                                SetCellIfPresent(sheet.Cells[row, 22], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7847));
                                SetCellIfPresent(sheet.Cells[row, 23], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7872));
                                SetCellIfPresent(sheet.Cells[row, 24], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7885));
                                SetCellIfPresent(sheet.Cells[row, 25], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7705));
                                SetCellIfPresent(sheet.Cells[row, 26], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7898));
                                SetCellIfPresent(sheet.Cells[row, 27], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7913));
                                SetCellIfPresent(sheet.Cells[row, 28], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7922));
                                SetCellIfPresent(sheet.Cells[row, 29], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7935));
                                SetCellIfPresent(sheet.Cells[row, 30], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7954));
                                SetCellIfPresent(sheet.Cells[row, 31], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7961));
                                SetCellIfPresent(sheet.Cells[row, 32], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7970));
                                SetCellIfPresent(sheet.Cells[row, 33], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7977));
                                SetCellIfPresent(sheet.Cells[row, 34], StaticAnchor.GetValues(crackCheck), ResourceStrings.GetText(7990));
                                // Column 35 shows the text of resource 8015 unless the dictionary
                                // holds a defined value under key 8024.
                                text = ResourceStrings.GetText(8015);
                                // Both the key check and the IsUndefined test must pass before the
                                // value is cast to int and then to StiffeningModel.
                                if (StaticAnchor.GetValues(crackCheck).ContainsKey(ResourceStrings.GetText(8024)))
                                {
                                    if (!InstanceHolder0203.IsUndefined(StaticAnchor.GetValues(crackCheck)[ResourceStrings.GetText(8024)]))
                                    {
                                        // The stored value is truncated by the int cast before
                                        // becoming a StiffeningModel; example: 2.0 becomes 2.
                                        text = GetStiffeningModelName((StiffeningModel)(int)StaticAnchor.GetValues(crackCheck)[ResourceStrings.GetText(8024)]);
                                    }
                                }
                                sheet.Cells[row, 35].Value = text;
                                // Column 36 defaults to an empty string, which is what any code
                                // other than 1 or 2 leaves in the cell.
                                text = "";
                                if (StaticAnchor.GetValues(crackCheck).ContainsKey(ResourceStrings.GetText(8045)))
                                {
                                    if (!InstanceHolder0203.IsUndefined(StaticAnchor.GetValues(crackCheck)[ResourceStrings.GetText(8045)]))
                                    {
                                        // Code 0 gives an empty string, 1 the text of resource
                                        // 8066 and 2 that of resource 8087; no other value has a
                                        // case.
                                        switch ((int)StaticAnchor.GetValues(crackCheck)[ResourceStrings.GetText(8045)])
                                        {
                                            case 0:
                                                text = "";
                                                break;
                                            case 1:
                                                text = ResourceStrings.GetText(8066);
                                                break;
                                            case 2:
                                                text = ResourceStrings.GetText(8087);
                                                break;
                                        }
                                    }
                                }
                                // The last column write for the row; the next position moves to a
                                // new row.
                                sheet.Cells[row, 36].Value = text;
                            }
                    }
                }
            }
        }
    }
}
