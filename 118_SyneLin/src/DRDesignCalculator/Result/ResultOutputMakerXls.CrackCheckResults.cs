/*
 * Writes a crack check result table into a spreadsheet sheet: a header row of 38 localised column
 * titles, then, for each sub case, one row per position found along each bar result. For each sub
 * case it gathers 1D bar results, 1D data elements and 2D wall results by type. It also gathers
 * the same results from a reference sub case when one is found at or before the current one. It
 * then indexes the wall mesh nodes by coordinate and builds the node direction and member width
 * maps. Each bar result gets a bounding box around its embedment zones; mesh nodes inside it yield
 * positions, and for each position a parameter set is filled, the check value is evaluated and its
 * parameters are copied into the row. Rows of different sub cases interleave: sub case s writes
 * every N-th row starting at row s + 2, with N the sub case count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Sub case type handed to SingletonHolder1456.GetSubCases to find the reference sub cases.
        /// The index that MinIndexFinder.Find picks from them becomes the reference for the current
        /// and every later sub case.
        /// </summary>
        private const SubCaseType ReferenceSubCaseType = (SubCaseType)1;

        /// <summary>
        /// Fills one sheet from one nonlinear result. reinforcements is enumerated again in every
        /// sub case pass, so it must be re-enumerable. checkValue supplies the entry and parameter
        /// names, and after each Evaluate it holds the values written to columns 7 to 38. If
        /// checkValue is null, only the sheet name is set.
        /// </summary>
        private void WriteResultSheet(string sheetName, IDRDResultNonLinear result, ExcelSheet sheet, IEnumerable<IReinforcement2D> reinforcements, CrackCheckValue1D checkValue)
        {
            IList<IAnalysisElemBase> nodeElements;
            List<ResultElement1D> currentResults;
            List<ResultElement1D> referenceResults;
            List<DataElement1D> dataElements;
            List<ResultElement2D> currentResults2D;
            List<ResultElement2D> referenceResults2D;

            // When SingletonHolder002.IsEmpty reports the given name as empty, the sheet takes
            // resource text 7230. The name is set before the null check, so even a sheet with no
            // content is named.
            sheet.Name = !SingletonHolder002.IsEmpty(sheetName) ? sheetName : ResourceStrings.GetText(7230);
            if (checkValue == null)
            {
                return;
            }

            // Header row: row 1 holds 38 titles, one per column that each position row fills
            // further down. Column numbers here and in the row writing at the end must stay in
            // step when columns are added or moved.
            CellGrid.GetCells(sheet)[1, 1].Text = ResourceStrings.GetText(2257);
            CellGrid.GetCells(sheet)[1, 2].Text = ResourceStrings.GetText(2248);
            CellGrid.GetCells(sheet)[1, 3].Text = ResourceStrings.GetText(7241);
            CellGrid.GetCells(sheet)[1, 4].Text = ResourceStrings.GetText(2189);
            CellGrid.GetCells(sheet)[1, 5].Text = ResourceStrings.GetText(3912);
            CellGrid.GetCells(sheet)[1, 6].Text = ResourceStrings.GetText(3927);
            CellGrid.GetCells(sheet)[1, 7].Text = ResourceStrings.GetText(2638);
            CellGrid.GetCells(sheet)[1, 8].Text = ResourceStrings.GetText(7260);
            CellGrid.GetCells(sheet)[1, 9].Text = ResourceStrings.GetText(7265);
            CellGrid.GetCells(sheet)[1, 10].Text = ResourceStrings.GetText(3253);
            CellGrid.GetCells(sheet)[1, 11].Text = ResourceStrings.GetText(7268);
            CellGrid.GetCells(sheet)[1, 12].Text = ResourceStrings.GetText(3256);
            CellGrid.GetCells(sheet)[1, 13].Text = ResourceStrings.GetText(7273);
            CellGrid.GetCells(sheet)[1, 14].Text = ResourceStrings.GetText(7286);
            CellGrid.GetCells(sheet)[1, 15].Text = ResourceStrings.GetText(7299);
            CellGrid.GetCells(sheet)[1, 16].Text = ResourceStrings.GetText(7310);
            CellGrid.GetCells(sheet)[1, 17].Text = ResourceStrings.GetText(7323);
            CellGrid.GetCells(sheet)[1, 18].Text = ResourceStrings.GetText(7334);
            CellGrid.GetCells(sheet)[1, 19].Text = ResourceStrings.GetText(7347);
            CellGrid.GetCells(sheet)[1, 20].Text = ResourceStrings.GetText(7360);
            CellGrid.GetCells(sheet)[1, 21].Text = ResourceStrings.GetText(7369);
            CellGrid.GetCells(sheet)[1, 22].Text = ResourceStrings.GetText(7380);
            CellGrid.GetCells(sheet)[1, 23].Text = ResourceStrings.GetText(7389);
            CellGrid.GetCells(sheet)[1, 24].Text = ResourceStrings.GetText(7406);
            CellGrid.GetCells(sheet)[1, 25].Text = ResourceStrings.GetText(7435);
            CellGrid.GetCells(sheet)[1, 26].Text = ResourceStrings.GetText(7448);
            CellGrid.GetCells(sheet)[1, 27].Text = ResourceStrings.GetText(7461);
            CellGrid.GetCells(sheet)[1, 28].Text = ResourceStrings.GetText(7472);
            CellGrid.GetCells(sheet)[1, 29].Text = ResourceStrings.GetText(7485);
            CellGrid.GetCells(sheet)[1, 30].Text = ResourceStrings.GetText(7496);
            CellGrid.GetCells(sheet)[1, 31].Text = ResourceStrings.GetText(7509);
            CellGrid.GetCells(sheet)[1, 32].Text = ResourceStrings.GetText(7522);
            CellGrid.GetCells(sheet)[1, 33].Text = ResourceStrings.GetText(7531);
            CellGrid.GetCells(sheet)[1, 34].Text = ResourceStrings.GetText(7542);
            CellGrid.GetCells(sheet)[1, 35].Text = ResourceStrings.GetText(7551);
            CellGrid.GetCells(sheet)[1, 36].Text = ResourceStrings.GetText(7568);
            CellGrid.GetCells(sheet)[1, 37].Text = ResourceStrings.GetText(3259);
            CellGrid.GetCells(sheet)[1, 38].Text = ResourceStrings.GetText(7597);

            // Rows are 1-based with the header in row 1. firstRow fixes where the data block
            // begins, so the first row of each sub case can be derived from it.
            int row = 1;
            // subCaseCount is also the row stride: each row written for a sub case advances row by
            // it. loadFactors is indexed by sub case, so it must hold at least subCaseCount
            // values.
            int subCaseCount = NodeCounter.Count(result);
            List<float> loadFactors = DispatchSentinel.AsFloatSequence(result).ToList();
            int firstRow = row;
            // Each pass rebuilds every lookup, including mesh node indexes and geometry, from
            // scratch for its sub case and writes only that sub case's rows.
            for (int subCase = 0; subCase < subCaseCount; subCase++)
            {
                var rowContext = new SheetRowContext();
                double loadFactor = loadFactors[subCase];
                string subCaseLabel = GetSubCaseLabel(SingletonHolder0714.GetSubCaseType(result, subCase));
                // Worked example with subCaseCount 3: sub case 0 writes rows 2, 5, 8 and so on;
                // sub case 1 writes rows 3, 6, 9; sub case 2 writes rows 4, 7, 10. Sub cases with
                // fewer positions leave gaps in their own sequence.
                row = firstRow + subCase + 1;
                // The collected point indices stay on rowContext and are later passed to
                // DrawerSentinel.Build.
                rowContext.PointIndices = InternalHolder132.Collect(
                    SingletonHolder1047.GetNodeIndices(DictionaryValueGetter.FindNodePoint(result))
                        .Where(DelegateCache.Selectors.IsPointIndexIncluded)
                        .Select(DelegateCache.Selectors.SelectPointIndex));

                // For any one type, the list holds results from all reinforcements in
                // reinforcement order. The later loops read every type's list with the same
                // resultIndex, so the lists of all types must line up element by element.
                IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> currentByType = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                // Both reference maps stay null unless an earlier reference sub case exists or the
                // current one is the reference. A null map leads to null reference position and
                // node maps being passed to Evaluate.
                IDictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> referenceByType = null;
                IDictionary<DataType, List<DataElement1D>> dataByType = new Dictionary<DataType, List<DataElement1D>>();
                IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> current2DByType = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> reference2DByType = null;
                // -1 marks that this sub case has no reference sub case.
                int referenceSubCase = -1;

                IEnumerable<int> referenceSubCases = SingletonHolder1456.GetSubCases(result, ReferenceSubCaseType);
                if (referenceSubCases.Any())
                {
                    // Three cases follow from the first reference index r. If r is greater than
                    // subCase, there is no reference. If r equals subCase, this sub case is its
                    // own reference, handled after collection by aliasing. If r is less than
                    // subCase, separate maps are filled from sub case r. Example with r = 0: sub
                    // case 0 references itself, while sub cases 1 and 2 read reference results
                    // from sub case 0.
                    int firstReference = MinIndexFinder.Find(referenceSubCases);
                    if (firstReference <= subCase)
                    {
                        referenceSubCase = firstReference;
                    }

                    if (firstReference < subCase)
                    {
                        referenceByType = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                        reference2DByType = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    }
                }

                // The entries named by checkValue are filtered and grouped by 1D result type. Each
                // group's key then drives one query per reinforcement below, so a type shared by
                // several entries is fetched only once.
                IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> resultEntries = StaticHolder22.GetResultEntries(checkValue);
                var resultGroups = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (var group in resultEntries
                    .Where(DelegateCache.Selectors.IsResultEntryIncluded)
                    .GroupBy(DelegateCache.Selectors.ResultTypeOfEntry))
                {
                    IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
                    foreach (var entry in group)
                    {
                        entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
                    }

                    resultGroups.Add(Tuple.Create(group.Key, entries));
                }

                // Data entries are grouped the same way, keyed by DataType.
                IDictionary<string, Tuple<DataType, int>> dataEntries = InstanceHolder0612.GetDataEntries(checkValue);
                var dataGroups = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
                foreach (var group in dataEntries
                    .Where(DelegateCache.Selectors.IsDataEntryIncluded)
                    .GroupBy(DelegateCache.Selectors.DataTypeOfEntry))
                {
                    IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
                    foreach (var entry in group)
                    {
                        entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
                    }

                    dataGroups.Add(Tuple.Create(group.Key, entries));
                }

                // For each reinforcement, results of each grouped type are fetched for this sub
                // case. Where a strictly earlier reference exists, they are also fetched for the
                // reference sub case. Data elements are fetched without a sub case argument.
                foreach (IReinforcement2D reinforcement in reinforcements)
                {
                    foreach (var resultGroup in resultGroups)
                    {
                        IEnumerable<ResultElement1D> found = InstanceHolder1214.GetResults(result, resultGroup.Item1, reinforcement, subCase);
                        IEnumerable<ResultElement1D> filtered = null;
                        // A null return from InstanceHolder1214.GetResults adds nothing. A type
                        // that nothing is returned for gets no key in currentByType at all.
                        if (found != null)
                        {
                            // Current results pass through IsFirstResultIncluded. The reference
                            // pass below uses IsSecondResultIncluded instead. AddRange enumerates
                            // the lazy filter at once, while rowContext is still in its current
                            // state.
                            filtered = found.Where(rowContext.IsFirstResultIncluded);
                            if (filtered != null)
                            {
                                if (!currentByType.TryGetValue(resultGroup.Item1, out currentResults))
                                {
                                    currentResults = new List<ResultElement1D>();
                                    currentByType.Add(resultGroup.Item1, currentResults);
                                }

                                currentResults.AddRange(filtered);
                            }
                        }

                        // Only a strictly earlier reference sub case is queried here. When the
                        // reference equals subCase, aliasing after collection covers it.
                        if (referenceSubCase > -1 && referenceSubCase < subCase)
                        {
                            found = InstanceHolder1214.GetResults(result, resultGroup.Item1, reinforcement, referenceSubCase);
                            filtered = null;
                            if (found != null)
                            {
                                filtered = found.Where(rowContext.IsSecondResultIncluded);
                                if (filtered != null)
                                {
                                    if (!referenceByType.TryGetValue(resultGroup.Item1, out referenceResults))
                                    {
                                        referenceResults = new List<ResultElement1D>();
                                        referenceByType.Add(resultGroup.Item1, referenceResults);
                                    }

                                    referenceResults.AddRange(filtered);
                                }
                            }
                        }
                    }

                    foreach (var dataGroup in dataGroups)
                    {
                        // Data elements are queried per reinforcement and data type only, and
                        // filtered by rowContext.IsDataElementIncluded. Their per type lists are
                        // later read through memberIndices.
                        IEnumerable<DataElement1D> foundData = DataElement1DFilter.GetData(result, dataGroup.Item1, reinforcement);
                        IEnumerable<DataElement1D> filteredData = null;
                        if (foundData != null)
                        {
                            filteredData = foundData.Where(rowContext.IsDataElementIncluded);
                            if (filteredData != null)
                            {
                                if (!dataByType.TryGetValue(dataGroup.Item1, out dataElements))
                                {
                                    dataElements = new List<DataElement1D>();
                                    dataByType.Add(dataGroup.Item1, dataElements);
                                }

                                dataElements.AddRange(filteredData);
                            }
                        }
                    }
                }

                // 2D entries are grouped the same way, by 2D result type.
                IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> result2DEntries = ProtectedHolder105.GetResult2DEntries(checkValue);
                var result2DGroups = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (var group in result2DEntries
                    .Where(DelegateCache.Selectors.IsResult2DEntryIncluded)
                    .GroupBy(DelegateCache.Selectors.Result2DTypeOfEntry))
                {
                    IList<Tuple<string, int>> entries = new List<Tuple<string, int>>();
                    foreach (var entry in group)
                    {
                        entries.Add(Tuple.Create(entry.Key, entry.Value.Item2));
                    }

                    result2DGroups.Add(Tuple.Create(group.Key, entries));
                }

                // 2D results are gathered per Wall2D part of the model. Unlike the 1D results,
                // they are not filtered through rowContext.
                foreach (Wall2D wall in InstanceHolder0015.GetParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(result))).OfType<Wall2D>())
                {
                    foreach (var group2D in result2DGroups)
                    {
                        // A null return for this wall and 2D type adds nothing.
                        IEnumerable<ResultElement2D> found2D = SingletonHolder0943.GetResults(result, group2D.Item1, wall, subCase);
                        if (found2D != null)
                        {
                            if (!current2DByType.TryGetValue(group2D.Item1, out currentResults2D))
                            {
                                currentResults2D = new List<ResultElement2D>();
                                current2DByType.Add(group2D.Item1, currentResults2D);
                            }

                            currentResults2D.AddRange(found2D);
                        }

                        // Reference 2D results follow the same rule as the 1D ones: only a
                        // strictly earlier reference sub case is queried.
                        if (referenceSubCase > -1 && referenceSubCase < subCase)
                        {
                            found2D = SingletonHolder0943.GetResults(result, group2D.Item1, wall, referenceSubCase);
                            if (found2D != null)
                            {
                                if (!reference2DByType.TryGetValue(group2D.Item1, out referenceResults2D))
                                {
                                    referenceResults2D = new List<ResultElement2D>();
                                    reference2DByType.Add(group2D.Item1, referenceResults2D);
                                }

                                referenceResults2D.AddRange(found2D);
                            }
                        }
                    }
                }

                // When this sub case is its own reference, the reference maps become the current
                // ones, so Evaluate gets the same result lists as both current and reference data.
                if (referenceSubCase == subCase)
                {
                    referenceByType = currentByType;
                    reference2DByType = current2DByType;
                }

                // rowContext.Model is read through the node contexts by ElementMatcher.Matches
                // below. CheckValueInitializer.Initialize runs on checkValue once per sub case,
                // before any Evaluate in that sub case.
                DRCalcCase calcCase = DeltaStamp.GetCalcCase(result);
                rowContext.Model = HarborToken.GetMemberModel(result);
                rowContext.MemberSpan = GetMemberSpan(result);
                CheckValueInitializer.Initialize(checkValue);

                // nodePoints holds mesh node coordinates keyed by vertex key, and vertexPoints
                // holds polygon vertex coordinates keyed by vertex id. ToDictionary throws on a
                // repeated key. Later direct indexing throws KeyNotFoundException if an element
                // refers to an id that is absent.
                Dictionary<int, Point> nodePoints = SelfHolder081.ToModelSpace(DictionaryValueGetter.FindNodePoint(result))
                    .ToDictionary(DelegateCache.Selectors.VertexKeyOf, DelegateCache.Selectors.ToPlanePoint);
                Dictionary<int, Point> vertexPoints = ElmLedger.GetVertices(DictionaryValueGetter.FindNodePoint(result))
                    .ToDictionary(DelegateCache.Selectors.VertexIdOf, DelegateCache.Selectors.VertexPointOf);

                // Each coordinate list pairs a node id with its X or Y value. The lists are filled
                // in first-seen order and sorted afterwards, so FindRange receives
                // coordinate-ordered lists.
                List<Tuple<int, double>> elementNodesX = new List<Tuple<int, double>>();
                List<Tuple<int, double>> elementNodesY = new List<Tuple<int, double>>();
                List<Tuple<int, double>> polyNodesX = new List<Tuple<int, double>>();
                List<Tuple<int, double>> polyNodesY = new List<Tuple<int, double>>();
                // elementsAtNode maps a mesh node id to the elements that use it: quad or triangle
                // corners and poly centre nodes. elementsAtPolyNode does the same for poly vertex
                // ids.
                Dictionary<int, IList<IAnalysisElemBase>> elementsAtNode = new Dictionary<int, IList<IAnalysisElemBase>>();
                Dictionary<int, IList<IAnalysisElemBase>> elementsAtPolyNode = new Dictionary<int, IList<IAnalysisElemBase>>();

                // An element is indexed only if ElementMatcher.Matches accepts it for the member
                // model and its owning part is a Wall2D.
                foreach (IFemElement2D element in InstanceHolder0687.GetElements(DictionaryValueGetter.FindNodePoint(result)))
                {
                    var wallNode = new WallNodeContext();
                    wallNode.Context = rowContext;
                    wallNode.Element = element;
                    if (Singletons.ElementMatcher.Matches(wallNode.Context.Model, wallNode.Element))
                    {
                        if (InstanceHolder0015.GetParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(result))).FirstOrDefault(wallNode.IsOwningPart) is Wall2D)
                        {
                            // A quad contributes 4 corner nodes and any other element 3.
                            // Coordinates are recorded only on a node's first appearance, so each
                            // id occurs once in the X and Y lists even when several elements share
                            // it.
                            for (int nodeIndex = 0; nodeIndex < (ElementHasExtra.IsQuad(wallNode.Element) ? 4 : 3); nodeIndex++)
                            {
                                int nodeId = SingletonHolder0776.GetNodeId(wallNode.Element, nodeIndex);
                                if (!elementsAtNode.TryGetValue(nodeId, out nodeElements))
                                {
                                    nodeElements = new List<IAnalysisElemBase>();
                                    elementsAtNode.Add(nodeId, nodeElements);
                                    Point nodePoint = nodePoints[nodeId];
                                    elementNodesX.Add(Tuple.Create(nodeId, nodePoint.X));
                                    elementNodesY.Add(Tuple.Create(nodeId, nodePoint.Y));
                                }

                                nodeElements.Add(wallNode.Element);
                            }
                        }
                    }
                }

                // Poly elements use the same acceptance test as the elements above.
                foreach (IFemElement2DPoly polyElement in FenRegistry.GetPolyElements(DictionaryValueGetter.FindNodePoint(result)))
                {
                    var plateNode = new PlateNodeContext();
                    plateNode.Context = rowContext;
                    plateNode.Element = polyElement;
                    if (Singletons.ElementMatcher.Matches(plateNode.Context.Model, plateNode.Element))
                    {
                        if (InstanceHolder0015.GetParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(result))).FirstOrDefault(plateNode.IsOwningPart) is Wall2D)
                        {
                            // The poly element's centre node joins the same elementsAtNode map as
                            // the quad corners, and its coordinates come from nodePoints.
                            int centerId = Marker005.GetNodeId(plateNode.Element);
                            if (!elementsAtNode.TryGetValue(centerId, out nodeElements))
                            {
                                nodeElements = new List<IAnalysisElemBase>();
                                elementsAtNode.Add(centerId, nodeElements);
                                Point centerPoint = nodePoints[centerId];
                                elementNodesX.Add(Tuple.Create(centerId, centerPoint.X));
                                elementNodesY.Add(Tuple.Create(centerId, centerPoint.Y));
                            }

                            nodeElements.Add(plateNode.Element);

                            // Poly vertices go to the separate elementsAtPolyNode map, with
                            // coordinates from vertexPoints, and each vertex id is recorded once.
                            foreach (int polyNodeId in SingletonHolder017.GetNodeIds(plateNode.Element))
                            {
                                if (!elementsAtPolyNode.TryGetValue(polyNodeId, out nodeElements))
                                {
                                    nodeElements = new List<IAnalysisElemBase>();
                                    elementsAtPolyNode.Add(polyNodeId, nodeElements);
                                    Point polyNodePoint = vertexPoints[polyNodeId];
                                    polyNodesX.Add(Tuple.Create(polyNodeId, polyNodePoint.X));
                                    polyNodesY.Add(Tuple.Create(polyNodeId, polyNodePoint.Y));
                                }

                                nodeElements.Add(plateNode.Element);
                            }
                        }
                    }
                }

                // LINQ OrderBy is stable, so nodes with equal coordinates keep their first-seen
                // order.
                elementNodesX = elementNodesX.OrderBy(t => t.Item2).ToList();
                elementNodesY = elementNodesY.OrderBy(t => t.Item2).ToList();
                polyNodesX = polyNodesX.OrderBy(t => t.Item2).ToList();
                polyNodesY = polyNodesY.OrderBy(t => t.Item2).ToList();

                // The regions of all wall parts are merged into one region. Its edges seed the
                // incident element search and the direction map.
                List<IRegion2D> regions = new List<IRegion2D>();
                foreach (Wall2D wall in InstanceHolder0015.GetParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(result))).OfType<Wall2D>())
                {
                    regions.Add(WallGeometryGetter.GetRegion(wall));
                }

                // meshSize from the mesh settings is the tolerance for the incident element search
                // and the padding added around each bar's bounding box below.
                double meshSize = InstanceHolder0847.GetSize(SingletonHolder0526.GetSettings(DictionaryValueGetter.FindNodePoint(result)));
                IRegion2D region = SingletonHolder087.Union(regions, true, null, null);
                IList<Tuple<int, Point, Vector, Vector>> edges = SingletonHolder0566.GetEdges(region, true);
                IDictionary<NodeKey, Tuple<double, Vector>> nodeDirections = null;
                // With no edges, nodeDirections stays null and is passed to GetNodes as such.
                if (edges != null && edges.Count > 0)
                {
                    IDictionary<NodeKey, IList<Tuple<NodeKey, IList<IAnalysisElemBase>>>> incidentElements = InstanceHolder1232.GetIncidentElements(result, edges.Select(t => t.Item2).ToList(), nodePoints, vertexPoints, meshSize);
                    nodeDirections = CrackDirectionMap.Build(result, incidentElements, subCase, nodePoints, vertexPoints);
                }

                // nodePointsCache and elementDistances live for the whole sub case and go to every
                // GetPositions call. Whatever one bar result stores in them is visible to later
                // ones.
                Dictionary<int, IList<Point>> nodePointsCache = new Dictionary<int, IList<Point>>();
                Dictionary<IFemElement2D, double> elementDistances = new Dictionary<IFemElement2D, double>();
                IList<Tuple<NodeKey, Point, Vector, double>> nodes = SingletonHolder1446.GetNodes(nodeDirections, region, nodePoints, vertexPoints);
                // Keys.First throws InvalidOperationException on an empty map, so at least one 1D
                // result type, and on the next line one 2D result type, must have been collected.
                // The first 1D type's list sets the count and order of bar results.
                ResultElement1DReader.ResultType firstResultType = currentByType.Keys.First();
                ResultElement2DReader.ResultType firstResult2DType = current2DByType.Keys.First();

                // Maps each 2D element to its index in the first 2D type's list. Add throws on a
                // repeated element, so each element must occur there once. The same index is used
                // for every 2D type and for the reference lists.
                Dictionary<IAnalysisElemBase, int> elementIndices = new Dictionary<IAnalysisElemBase, int>();
                for (int i2d = 0; i2d < current2DByType[firstResult2DType].Count; i2d++)
                {
                    elementIndices.Add(Holder069.GetElement(current2DByType[firstResult2DType][i2d]), i2d);
                }

                // 1D data uses the same scheme. memberIndices maps each element of the first data
                // type's list to its index, which is then used for all data types. dataByType must
                // not be empty.
                DataType firstDataType = dataByType.Keys.First();
                Dictionary<IFemElement1D, int> memberIndices = new Dictionary<IFemElement1D, int>();
                for (int i1d = 0; i1d < dataByType[firstDataType].Count; i1d++)
                {
                    memberIndices.Add(StaticHolder112.GetElement(dataByType[firstDataType][i1d]), i1d);
                }

                IDRModel2D model = MoorKeeper.GetModel(result);
                // offsetZ stays 0 when the model base carries no Member2DAttribute.
                double offsetZ = 0d;
                Member2DAttribute attribute = ((Model2DBase)InstanceHolder1017.GetModelBase(model)).GetAttribute<Member2DAttribute>();
                if (attribute != null)
                {
                    offsetZ = SingletonHolder1302.GetOffsetZ(attribute);
                }

                // memberWidths is keyed by 1D element. Elements missing from it get their width
                // parameters from the position instead, when parameters are built below.
                IDictionary<IFemElement1D, Tuple<double, double>> memberWidths = DrawerSentinel.Build(nodes, reinforcements, InstanceHolder532.GetValue(InstanceHolder232.GetSettings(model)), vertexPoints, result, memberIndices, dataByType, checkValue, rowContext.PointIndices, offsetZ);
                // crackWidths and lastReinforcement form a one-entry cache: crack widths are
                // fetched again only when the matched reinforcement differs from the previous bar
                // result's.
                IDictionary<int, double> crackWidths = null;
                IReinforcement2D lastReinforcement = null;

                // One pass per bar result of the first 1D type. resultIndex also picks the
                // matching entry of every other type and of the reference lists.
                for (int resultIndex = 0; resultIndex < currentByType[firstResultType].Count; resultIndex++)
                {
                    var reinforcementContext = new ReinforcementContext();
                    reinforcementContext.Context = rowContext;
                    reinforcementContext.ResultIndex = currentByType[firstResultType][resultIndex];
                    // If no reinforcement matches, FirstOrDefault yields null. Because
                    // lastReinforcement starts as null, a null match on the first result skips the
                    // fetch and leaves crackWidths null.
                    IReinforcement2D barReinforcement = Holder0953.GetReinforcements(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(result))).FirstOrDefault(reinforcementContext.IsMatchingReinforcement);
                    if (lastReinforcement != barReinforcement)
                    {
                        crackWidths = InternalHolder052.GetCrackWidths(barReinforcement, DictionaryValueGetter.FindNodePoint(result));
                        lastReinforcement = barReinforcement;
                    }

                    // End points are the positions of the bar element's begin and end nodes in
                    // nodePoints.
                    Point beginPoint = nodePoints[ElementMaterialAccessor1D.GetBeginNode(ElementKeyGetter.GetElement(reinforcementContext.ResultIndex))];
                    Point endPoint = nodePoints[InstanceHolder0264.GetEndNode(ElementKeyGetter.GetElement(reinforcementContext.ResultIndex))];
                    // direction keeps the bar's full length while unitDirection is normalised. So
                    // direction * t, with t from 0 to 1, walks along the bar, and unitDirection *
                    // meshSize steps a fixed distance.
                    Vector direction = endPoint - beginPoint;
                    Vector unitDirection = direction;
                    unitDirection.Normalize();
                    // midPoint starts at the bar's middle and is passed by ref to GetPositions,
                    // which may change it for the following positions of this bar.
                    Point midPoint = beginPoint + direction / 2d;
                    // normal is derived from direction through the two Convert calls and
                    // normalised, so the zone bounds below act as lengths along it.
                    Vector normal = Holder144.Convert(Holder1383.Convert(direction));
                    normal.Normalize();
                    // A Rect built from two points spans both, whatever their order. The loop
                    // below widens it to cover every embedment zone.
                    Rect bounds = new Rect(beginPoint, endPoint);

                    // Without a matching bond element, a single default zone from
                    // EmbedmentZoneFactory.Create is used, so zones is never empty. The as cast
                    // passes null if the bond element is not a DataBondLimitElement1D.
                    IList<IEmbedmentZone> zones = null;
                    DataElement1D bondElement = Holder1452.GetBondElements(result, barReinforcement).FirstOrDefault(reinforcementContext.IsMatchingBondElement);
                    if (bondElement != null)
                    {
                        zones = WaveformTableToken.GetEmbedmentZones(bondElement as DataBondLimitElement1D);
                    }
                    else
                    {
                        List<IEmbedmentZone> defaultZones = new List<IEmbedmentZone>();
                        defaultZones.Add(EmbedmentZoneFactory.Create(0.5, 0d, 0d));
                        zones = defaultZones;
                    }

                    // anchorage pairs the bar's start point and full direction vector with its
                    // zones and is handed to GetPositions.
                    Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> anchorage = SingletonHolder122.Create(Tuple.Create(beginPoint, direction), zones);

                    // Worked example with two zones at positions 0.2 and 0.6. Zone 0 adds a line
                    // meshSize before beginPoint and a line at begin + 0.4 * direction. Zone 1,
                    // the last, uses step 1 and adds a line meshSize past endPoint. Each line adds
                    // two points to bounds: one offset along normal by the zone's upper bound plus
                    // meshSize, and one by its lower bound minus meshSize.
                    for (int zoneIndex = 0; zoneIndex < zones.Count; zoneIndex++)
                    {
                        if (zoneIndex == 0)
                        {
                            Point start = beginPoint - unitDirection * meshSize;
                            Point zonePoint = start + normal * (SingletonHolder0255.GetUpper(zones[zoneIndex]) + meshSize);
                            bounds.Union(zonePoint);
                            zonePoint = start + normal * (SelfHolder098.GetLower(zones[zoneIndex]) - meshSize);
                            bounds.Union(zonePoint);
                        }

                        // zoneStep is a fraction of direction. It is halfway between this zone's
                        // position and the next zone's, or 1, the bar's end, for the last zone.
                        double zoneStep = 1d;
                        if (zoneIndex < zones.Count - 1)
                        {
                            zoneStep = (InstanceHolder0552.GetPosition(zones[zoneIndex]) + InstanceHolder0552.GetPosition(zones[zoneIndex + 1])) / 2d;
                        }

                        Point zoneLine = beginPoint + direction * zoneStep;
                        // Only the last zone line is pushed meshSize beyond the end, matching the
                        // extra line that zone 0 adds before the start.
                        if (zoneIndex == zones.Count - 1)
                        {
                            zoneLine = zoneLine + unitDirection * meshSize;
                        }

                        Point edgePoint = zoneLine + normal * (SingletonHolder0255.GetUpper(zones[zoneIndex]) + meshSize);
                        bounds.Union(edgePoint);
                        edgePoint = zoneLine + normal * (SelfHolder098.GetLower(zones[zoneIndex]) - meshSize);
                        bounds.Union(edgePoint);
                    }

                    // Candidate mesh nodes: FindRange searches the sorted X list between the left
                    // and right edges of bounds and the sorted Y list between its top and bottom
                    // edges. GetNodesInRange then combines both ranges. If either range is not
                    // found, the set stays null.
                    IList<int> quadNodes = null;
                    if (InstanceHolder1135.FindRange(elementNodesX, bounds.TopLeft.X, bounds.TopRight.X, out int quadFirstX, out int quadLastX)
                        && InstanceHolder1135.FindRange(elementNodesY, bounds.TopLeft.Y, bounds.BottomLeft.Y, out int quadFirstY, out int quadLastY))
                    {
                        quadNodes = InstanceHolder0334.GetNodesInRange(elementNodesX, quadFirstX, quadLastX, elementNodesY, quadFirstY, quadLastY);
                    }

                    // The same search runs over the poly vertex lists, giving a separate candidate
                    // set.
                    IList<int> polyNodes = null;
                    if (InstanceHolder1135.FindRange(polyNodesX, bounds.TopLeft.X, bounds.TopRight.X, out int polyFirstX, out int polyLastX)
                        && InstanceHolder1135.FindRange(polyNodesY, bounds.TopLeft.Y, bounds.BottomLeft.Y, out int polyFirstY, out int polyLastY))
                    {
                        polyNodes = InstanceHolder0334.GetNodesInRange(polyNodesX, polyFirstX, polyLastX, polyNodesY, polyFirstY, polyLastY);
                    }

                    // The positions are counted on the first type's result. Every type, and each
                    // reference list, is read at the same positionIndex.
                    for (int positionIndex = 0; positionIndex < SingletonHolder015.Count(InstanceHolder37.GetPositions(currentByType[firstResultType][resultIndex])); positionIndex++)
                    {
                        // With neither candidate set found, nothing is evaluated. This test does
                        // not depend on positionIndex, so such a bar writes no rows at all.
                        if (quadNodes == null && polyNodes == null)
                        {
                            continue;
                        }

                        IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> currentPositions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
                        // referencePositions exists only when reference maps exist. It reads each
                        // type's reference list at the same resultIndex and positionIndex, so
                        // those lists must match the current ones in length and order.
                        IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> referencePositions = referenceByType != null ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null;
                        foreach (ResultElement1DReader.ResultType resultType in currentByType.Keys)
                        {
                            currentPositions.Add(resultType, SingletonHolder1142.GetAt(InstanceHolder37.GetPositions(currentByType[resultType][resultIndex]), positionIndex));
                            if (referenceByType != null)
                            {
                                referencePositions.Add(resultType, SingletonHolder1142.GetAt(InstanceHolder37.GetPositions(referenceByType[resultType][resultIndex]), positionIndex));
                            }
                        }

                        // Data for the bar's element is taken from each data type at its
                        // memberIndices index. The indexer throws if the element is absent from
                        // the first data type's list.
                        IDictionary<DataType, DataElement1D> dataAtMember = new Dictionary<DataType, DataElement1D>();
                        int memberIndex = memberIndices[ElementKeyGetter.GetElement(reinforcementContext.ResultIndex)];
                        foreach (DataType dataType in dataByType.Keys)
                        {
                            dataAtMember.Add(dataType, dataByType[dataType][memberIndex]);
                        }

                        // Each yielded tuple produces one output row. Item3 is the 2D element at
                        // that position. The tuple is also read by PositionReader for column 4 and
                        // by StaticHolder118 when no member width is known.
                        foreach (Tuple<int, bool, IAnalysisElemBase, double> position in DrawingSurfaceToken.GetPositions(nodePointsCache, quadNodes, polyNodes, result, elementsAtNode, elementsAtPolyNode, nodePoints, vertexPoints, elementDistances, ref midPoint, subCase, anchorage, meshSize))
                        {
                            var positionContext = new ReinforcementPositionContext();
                            positionContext.ReinforcementContext = reinforcementContext;
                            positionContext.Position = position;
                            var rowResult = new ResultRowContext();
                            rowResult.PositionContext = positionContext;
                            rowResult.ElementNumber = rowResult.PositionContext.Position.Item3;

                            // The element's index from elementIndices picks its result in every 2D
                            // type. The first node accepted by IsMatchingNode, or by
                            // IsMatchingPreviousNode for the reference, is stored, or null if none
                            // matches.
                            IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> currentNodes = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                            IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> referenceNodes = reference2DByType != null ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null;
                            int elementIndex = elementIndices[rowResult.ElementNumber];
                            foreach (ResultElement2DReader.ResultType resultType2D in current2DByType.Keys)
                            {
                                currentNodes.Add(resultType2D, SingletonHolder0786.GetNodes(current2DByType[resultType2D][elementIndex]).FirstOrDefault(rowResult.PositionContext.IsMatchingNode));
                                if (reference2DByType != null)
                                {
                                    referenceNodes.Add(resultType2D, SingletonHolder0786.GetNodes(reference2DByType[resultType2D][elementIndex]).FirstOrDefault(rowResult.PositionContext.IsMatchingPreviousNode));
                                }
                            }

                            // memberPart is the first MemberPart2D accepted by
                            // rowResult.IsOwningPart, or null if there is none.
                            MemberPart2D memberPart = InstanceHolder0015.GetParts(InstanceHolder1017.GetModelBase(MoorKeeper.GetModel(result))).OfType<MemberPart2D>().FirstOrDefault(rowResult.IsOwningPart);
                            // parameters starts with every name from GetParameterNames, each
                            // valued by Holder0782.GetValue for this bar element and 2D element.
                            // The fixed entries follow. Add throws ArgumentException if a fixed
                            // key equals a name already present.
                            IDictionary<string, double> parameters = new Dictionary<string, double>();
                            foreach (string parameterName in SimpleChip.GetParameterNames(checkValue))
                            {
                                parameters.Add(parameterName, Holder0782.GetValue(DictionaryValueGetter.FindNodePoint(result), ElementKeyGetter.GetElement(rowResult.PositionContext.ReinforcementContext.ResultIndex), rowResult.ElementNumber, parameterName));
                            }

                            // MaxCrackWidthFinder.Find looks up the bar element's id in
                            // crackWidths, the cached widths of the matched reinforcement.
                            double maxCrackWidth = MaxCrackWidthFinder.Find(crackWidths, BushIndexLookup2.GetId(ElementKeyGetter.GetElement(rowResult.PositionContext.ReinforcementContext.ResultIndex)));
                            parameters.Add(ResourceStrings.GetText(7616), maxCrackWidth);
                            // Settings values are passed as numbers, with the two flags encoded as
                            // 1 or 0.
                            parameters.Add(ResourceStrings.GetText(7635), InstanceHolder532.GetValue(InstanceHolder232.GetSettings(MoorKeeper.GetModel(result))));
                            parameters.Add(ResourceStrings.GetText(7648), Holder0612.GetFlag(InstanceHolder232.GetSettings(MoorKeeper.GetModel(result))) ? 1 : 0);
                            parameters.Add(ResourceStrings.GetText(7671), SingletonHolder062.GetFlag(InstanceHolder232.GetSettings(model)) ? 1 : 0);
                            // With a known member width, the two width entries come from
                            // memberWidths and key 7722 is set to 1. Otherwise both widths take
                            // the same position-derived value and key 7722 is not added.
                            if (memberWidths.ContainsKey(ElementKeyGetter.GetElement(rowResult.PositionContext.ReinforcementContext.ResultIndex)))
                            {
                                parameters.Add(ResourceStrings.GetText(7692), memberWidths[ElementKeyGetter.GetElement(rowResult.PositionContext.ReinforcementContext.ResultIndex)].Item1);
                                parameters.Add(ResourceStrings.GetText(7705), memberWidths[ElementKeyGetter.GetElement(rowResult.PositionContext.ReinforcementContext.ResultIndex)].Item2);
                                parameters.Add(ResourceStrings.GetText(7722), 1d);
                            }
                            else
                            {
                                parameters.Add(ResourceStrings.GetText(7692), StaticHolder118.GetValue(rowResult.PositionContext.Position));
                                parameters.Add(ResourceStrings.GetText(7705), StaticHolder118.GetValue(rowResult.PositionContext.Position));
                            }

                            // Evaluate works on checkValue. The row below reads results back
                            // through StaticAnchor.GetParameters(checkValue), so writing must
                            // follow this call.
                            SingletonHolder77.Evaluate(checkValue, currentPositions, currentNodes, referencePositions, referenceNodes, dataAtMember, memberPart, barReinforcement, MoorKeeper.GetModel(result), calcCase, parameters);

                            // Columns 1 to 6 identify the row: bar element id, reinforcement name
                            // (blank when reported empty), 2D element id, position value, sub case
                            // label and load factor.
                            CellGrid.GetCells(sheet)[row, 1].Value = BushIndexLookup2.GetId(ElementKeyGetter.GetElement(rowResult.PositionContext.ReinforcementContext.ResultIndex));
                            CellGrid.GetCells(sheet)[row, 2].Text = SingletonHolder002.IsEmpty(ProtectedHolder054.GetName(barReinforcement)) ? "" : ProtectedHolder054.GetName(barReinforcement);
                            CellGrid.GetCells(sheet)[row, 3].Value = BushIndexLookup2.GetId(rowResult.ElementNumber);
                            CellGrid.GetCells(sheet)[row, 4].Value = PositionReader.GetValue(rowResult.PositionContext.Position);
                            CellGrid.GetCells(sheet)[row, 5].Text = subCaseLabel;
                            CellGrid.GetCells(sheet)[row, 6].Value = loadFactor;
                            // Columns 7 to 36 copy named parameters through SetCellIfPresent,
                            // keyed by resource texts. Column 12 uses the settings key added
                            // above, and columns 15 and 27 use the two width keys.
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 7], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(2717));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 8], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7735));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 9], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7740));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 10], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7751));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 11], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7756));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 12], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7635));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 13], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7769));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 14], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7778));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 15], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7692));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 16], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7787));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 17], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7798));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 18], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7803));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 19], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7812));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 20], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7827));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 21], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7830));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 22], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7835));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 23], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7838));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 24], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7847));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 25], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7872));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 26], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7885));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 27], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7705));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 28], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7898));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 29], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7913));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 30], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7922));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 31], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7935));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 32], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7954));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 33], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7961));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 34], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7970));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 35], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7977));
                            SetCellIfPresent(CellGrid.GetCells(sheet)[row, 36], StaticAnchor.GetParameters(checkValue), ResourceStrings.GetText(7990));

                            // Column 37 shows resource text 8015 unless the parameter keyed by
                            // text 8024 exists and is not reported missing. In that case its
                            // value, converted to int, is named as a StiffeningModel.
                            string text = ResourceStrings.GetText(8015);
                            if (StaticAnchor.GetParameters(checkValue).ContainsKey(ResourceStrings.GetText(8024)))
                            {
                                if (!InstanceHolder0203.IsMissing(StaticAnchor.GetParameters(checkValue)[ResourceStrings.GetText(8024)]))
                                {
                                    text = GetStiffeningModelName((StiffeningModel)(int)StaticAnchor.GetParameters(checkValue)[ResourceStrings.GetText(8024)]);
                                }
                            }

                            CellGrid.GetCells(sheet)[row, 37].Text = text;

                            // Column 38 reads the parameter keyed by text 8045. Values 1 and 2
                            // pick resource texts 8066 and 8087; 0, any other value, an absent key
                            // or a missing value leave the cell blank.
                            text = "";
                            if (StaticAnchor.GetParameters(checkValue).ContainsKey(ResourceStrings.GetText(8045)))
                            {
                                if (!InstanceHolder0203.IsMissing(StaticAnchor.GetParameters(checkValue)[ResourceStrings.GetText(8045)]))
                                {
                                    switch ((int)StaticAnchor.GetParameters(checkValue)[ResourceStrings.GetText(8045)])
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

                            CellGrid.GetCells(sheet)[row, 38].Text = text;
                            // Steps by the sub case count to this sub case's next row, following
                            // the interleaving shown where row is set.
                            row += subCaseCount;
                        }
                    }
                }
            }
        }
    }
}
