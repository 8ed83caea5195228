/*
 * Computes the crack-width result of the reinforcement bar at a picked point of a 2D wall model,
 * either as one tooltip value for the active increment or as one chart value per result element
 * for the chart. It reads the bar's 1D results and data and the walls' 2D concrete results. When a
 * Failure sub-case increment comes before the requested one, it also reads a second set of results
 * at that increment. It builds sorted coordinate lists of the mesh nodes and polygon vertices so
 * that it can find the concrete nodes inside a box around the bar. For each bar result it
 * evaluates a CrackCheckValue1D at each of those nodes and keeps the largest value. The pieces
 * depend on a strict order: SetActiveModel before the check value is built, all result and data
 * lists filled before the index maps are built, and the index maps built before the per-result
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using AnalysisModel;
using GALVENO;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
        /// <summary>
        /// Returns null when no bar lies at (x, y), when there is no crack-width SLS check, or when
        /// no bar position has concrete nodes nearby. When tooltip is true the result is a
        /// ResultTooltipData for one increment. Otherwise it is a ResultChartData built from the
        /// results read with increment -1. Several lookups below use First or dictionary indexing,
        /// so missing mappings or empty reader sets throw instead of returning null.
        /// </summary>
        private ResultBaseData GetResultDataCrack(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // The SLS result is cast with as and then used directly, so the code expects
            // GetDRDResultForDrawing to return a DRDResultSLS for CombinationType.SLS.
            DRDResult drdresult = GetDRDResultForDrawing(model2D, setupData, CombinationType.SLS, null);
            DRDResultSLS slsResult = drdresult as DRDResultSLS;
            // The bar is found from the picked coordinates. A null element means the point is not
            // on any reinforcement element, and nothing is drawn.
            IFemElement1D reinforcementElement = slsResult.ResultMap.GetReinforcementElement(x, y);
            if (reinforcementElement == null)
            {
                return null;
            }
            OneCheck slscheckResult = GetSLSResultCheck(Data.CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
            if (slscheckResult == null)
            {
                return null;
            }
            // The limits from the workspace settings go into the check value below. The extreme
            // result chooses which model type the SLS result reads from.
            CheckCrackWidthSetting crackWidthSettings = CheckDispatcher.GetCrackWidthSettings(this.myWsData);
            CrackWidthCheckResData extremeResult = GetCrackWidthExtremeResult(checkResultsData, drawingSetup.CrackWidthResultType, -1, out var type);
            // SetActiveModel has to run before the next line, because the CrackCheckValue1D is
            // built from slsResult.ActiveModel.Model.
            slsResult.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(extremeResult.ModelType));
            CheckValue1D2 checkValue = new CrackCheckValue1D(slscheckResult.CheckName, slsResult.ActiveModel.Model, crackWidthSettings.GetWstLimit(), crackWidthSettings.GetWltLimit());
            // The tooltip reads the actual increment of the selected table and SLS model type. The
            // chart passes -1, which the readers below receive as the increment. The chart output
            // then lists every result element read, ordered by its Index.
            int increment = (tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(slsResult, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)) : (-1));
            // A missing SLS check has already returned null above, so this null check always
            // passes here.
            if (slscheckResult != null)
            {
                // Each map keys result lists by reader type. One type's list can gather results
                // from several reads, such as every wall for the 2D maps. The two failure maps
                // stay null unless a Failure increment lies strictly before the requested
                // increment.
                Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> reinfResultsByType = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> failureReinfResultsByType = null;
                Dictionary<DataType, List<DataElement1D>> reinfDataByType = new Dictionary<DataType, List<DataElement1D>>();
                Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> concreteResultsByType = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> failureConcreteResultsByType = null;
                // failureIncrement stays -1 unless the last Failure increment is at or before the requested
                // increment. It is then used as the reference increment for the second set of
                // results.
                int failureIncrement = -1;
                IEnumerable<int> failureIncrements = slsResult.SubCaseIncrementInxs(SubCaseType.Failure);
                if (failureIncrements.Any())
                {
                    // Example: Failure increments {3, 5} and increment 7 give lastFailureIncrement
                    // 5. The value is less than 7, so both failure maps are created. With
                    // increment 5 it is equal, so failureIncrement is 5 but the maps are not
                    // created here; the aliasing further down covers that case.
                    int lastFailureIncrement = failureIncrements.Max();
                    // With increment = -1, as for the chart, no Failure increment can satisfy this test,
                    // so failureIncrement stays -1 and no second set is read.
                    if (lastFailureIncrement <= increment)
                    {
                        failureIncrement = lastFailureIncrement;
                    }
                    if (lastFailureIncrement < increment)
                    {
                        failureReinfResultsByType = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                        failureConcreteResultsByType = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    }
                }
                // The reader map links a value name to a result type and a column, or to null.
                // Null entries are dropped. The remaining entries are grouped so that each result
                // type is read once, even when several named values share it. Example: "a" → (T,
                // 0) and "b" → (T, 1) give one group T with columns [("a", 0), ("b", 1)].
                IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> valueReaders1D = checkValue.GetValueReaders1D();
                List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> reinfReaderGroups = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (IGrouping<ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> grouping in from it in valueReaders1D
                                                                                                                                                 where it.Value != null
                                                                                                                                                 group it by it.Value.Item1)
                {
                    List<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
                    foreach (KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> reader in grouping)
                    {
                        readerColumns.Add(Tuple.Create(reader.Key, reader.Value.Item2));
                    }
                    reinfReaderGroups.Add(Tuple.Create(grouping.Key, (IList<Tuple<string, int>>)readerColumns));
                }
                // Same grouping as for the 1D result readers, but for bar data types, which are
                // read without an increment.
                IDictionary<string, Tuple<DataType, int>> dataValueReaders1D = checkValue.GetDataValueReaders1D();
                List<Tuple<DataType, IList<Tuple<string, int>>>> dataReaderGroups = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
                foreach (IGrouping<DataType, KeyValuePair<string, Tuple<DataType, int>>> grouping in from it in dataValueReaders1D
                                                                                                  where it.Value != null
                                                                                                  group it by it.Value.Item1)
                {
                    IList<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
                    foreach (KeyValuePair<string, Tuple<DataType, int>> reader in grouping)
                    {
                        readerColumns.Add(Tuple.Create(reader.Key, reader.Value.Item2));
                    }
                    dataReaderGroups.Add(Tuple.Create(grouping.Key, (IList<Tuple<string, int>>)readerColumns));
                }
                // Finds the structural 1D member whose FE elements contain the picked element,
                // then the model reinforcement with that member's Id. Each First throws if no
                // match exists.
                KeyValuePair<int, IList<IFemElement1D>> reinfMapping = slsResult.AnalysisModel.MapStructuralElem1D.First((KeyValuePair<int, IList<IFemElement1D>> it) => it.Value.Contains(reinforcementElement));
                IReinforcement2D rf = model2D.Member.AllReinforcements.First((IReinforcement2D rit) => rit.Id == reinfMapping.Key);
                foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> readerGroup in reinfReaderGroups)
                {
                    // A null result for a reader type adds no key. The later First on
                    // reinfResultsByType.Keys therefore needs at least one type to return results.
                    // Only ResultElement1D items are kept from the base-type sequence.
                    IEnumerable<ResultElement1DBase> result1D = slsResult.GetResult1D(readerGroup.Item1, reinforcementElement.ID, increment);
                    if (result1D != null)
                    {
                        if (!reinfResultsByType.TryGetValue(readerGroup.Item1, out var results))
                        {
                            results = new List<ResultElement1D>();
                            reinfResultsByType.Add(readerGroup.Item1, results);
                        }
                        foreach (ResultElement1D element in result1D.OfType<ResultElement1D>())
                        {
                            results.Add(element);
                        }
                    }
                    // Reads the same bar at the Failure increment, but only when failureReinfResultsByType was
                    // created, which needs failureIncrement < increment.
                    if (failureIncrement > -1 && failureIncrement < increment)
                    {
                        // The failure lists are filled in the same order as the main lists. The
                        // per-result loop below reads both with the same index l, so the two reads
                        // must return matching sequences.
                        result1D = slsResult.GetResult1D(readerGroup.Item1, reinforcementElement.ID, failureIncrement);
                        if (result1D != null)
                        {
                            if (!failureReinfResultsByType.TryGetValue(readerGroup.Item1, out var failureResults))
                            {
                                failureResults = new List<ResultElement1D>();
                                failureReinfResultsByType.Add(readerGroup.Item1, failureResults);
                            }
                            foreach (ResultElement1D element in result1D.OfType<ResultElement1D>())
                            {
                                failureResults.Add(element);
                            }
                        }
                    }
                }
                foreach (Tuple<DataType, IList<Tuple<string, int>>> readerGroup in dataReaderGroups)
                {
                    // Bar data does not depend on the increment, so it is read once for each data
                    // type. The lists are added in the order the reader returns them; the element
                    // index map built further down relies on that order.
                    IEnumerable<DataElement1D> dataResult1D = slsResult.GetData1D(readerGroup.Item1, reinforcementElement.ID);
                    if (dataResult1D != null)
                    {
                        if (!reinfDataByType.TryGetValue(readerGroup.Item1, out var data))
                        {
                            data = new List<DataElement1D>();
                            reinfDataByType.Add(readerGroup.Item1, data);
                        }
                        data.AddRange(dataResult1D);
                    }
                }
                // Same grouping, for the concrete 2D result readers.
                IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> valueReaders2D = checkValue.GetValueReaders2D();
                List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> concreteReaderGroups = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (IGrouping<ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>>> grouping in from it in valueReaders2D
                                                                                                                                                 where it.Value != null
                                                                                                                                                 group it by it.Value.Item1)
                {
                    IList<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
                    foreach (KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>> reader in grouping)
                    {
                        readerColumns.Add(Tuple.Create(reader.Key, reader.Value.Item2));
                    }
                    concreteReaderGroups.Add(Tuple.Create(grouping.Key, (IList<Tuple<string, int>>)readerColumns));
                }
                // The results of every wall are appended to one list per result type. The indexer
                // built further down uses positions in that combined list, so the walls are
                // visited in the same order for every type.
                foreach (Wall2D wall in slsResult.ModelDR2D.Member.Parts.OfType<Wall2D>())
                {
                    foreach (Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> readerGroup in concreteReaderGroups)
                    {
                        IEnumerable<ResultElement2D> result2D = slsResult.GetResult2D(readerGroup.Item1, wall, increment);
                        if (result2D != null)
                        {
                            if (!concreteResultsByType.TryGetValue(readerGroup.Item1, out var results))
                            {
                                results = new List<ResultElement2D>();
                                concreteResultsByType.Add(readerGroup.Item1, results);
                            }
                            results.AddRange(result2D);
                        }
                        // Skips the Failure read unless -1 < failureIncrement < increment, which
                        // is exactly when failureConcreteResultsByType was created.
                        if (failureIncrement <= -1 || failureIncrement >= increment)
                        {
                            continue;
                        }
                        result2D = slsResult.GetResult2D(readerGroup.Item1, wall, failureIncrement);
                        if (result2D != null)
                        {
                            if (!failureConcreteResultsByType.TryGetValue(readerGroup.Item1, out var failureResults))
                            {
                                failureResults = new List<ResultElement2D>();
                                failureConcreteResultsByType.Add(readerGroup.Item1, failureResults);
                            }
                            failureResults.AddRange(result2D);
                        }
                    }
                }
                // When the last Failure increment is the requested one, the failure maps refer to
                // the same lists as the current results. The check then gets identical current and
                // failure values. With increment -1, as on the chart path, failureIncrement also
                // stays -1, so the maps are always aliased there.
                if (failureIncrement == increment)
                {
                    failureReinfResultsByType = reinfResultsByType;
                    failureConcreteResultsByType = concreteResultsByType;
                }
                // The wall geometries are merged into one outline below. That outline is used to
                // find concave corners, where cracks get a special direction.
                List<IRegion2D> parts = new List<IRegion2D>();
                foreach (Wall2D wall in slsResult.ModelDR2D.Member.Parts.OfType<Wall2D>())
                {
                    parts.Add(wall.Geometry);
                }
                // Node and vertex positions are reduced to their X and Y coordinates, keyed by id,
                // for the planar searches below.
                Dictionary<int, Point> nodesMap = slsResult.AnalysisModel.MapedNodes.ToDictionary((KeyValuePair<int, CI.Geometry3D.IPoint3D> it) => it.Key, (KeyValuePair<int, CI.Geometry3D.IPoint3D> it) => new Point(it.Value.X, it.Value.Y));
                Dictionary<int, Point> vertexesMap = slsResult.AnalysisModel.Vertices.ToDictionary((IVertex it) => it.ID, (IVertex it) => new Point(((CI.Geometry3D.IPoint3D)it).X, ((CI.Geometry3D.IPoint3D)it).Y));
                // The mesh element size serves as the search tolerance, both for matching corner
                // points to nodes and for widening the bar's search box.
                double maximumDistance = slsResult.AnalysisModel.MeshSetupData.ElementSize;
                IRegion2D rg = Member2DHelper.RegionsOutline(parts, true, null, null);
                IList<Tuple<int, Point, Vector, Vector>> concaveVertexes = Member2DHelper.GetConcaveVertexes(rg, true);
                IDictionary<CheckValue2DTools.NodeKey, Tuple<double, Vector>> crackAngels = null;
                // Crack angles are computed only when the outline has concave vertices. Otherwise
                // crackAngels stays null and is still passed to GetCornenCrackDirection.
                if (concaveVertexes != null && concaveVertexes.Count > 0)
                {
                    IDictionary<CheckValue2DTools.NodeKey, IList<Tuple<CheckValue2DTools.NodeKey, IList<IAnalysisElemBase>>>> concaveNodes = CheckValue2DTools.GetNodeByPoint(slsResult, concaveVertexes.Select((Tuple<int, Point, Vector, Vector> it) => it.Item2).ToList(), nodesMap, vertexesMap, maximumDistance);
                    crackAngels = CheckValue2DTools.GetAngleOfCracks(slsResult, concaveNodes, increment, nodesMap, vertexesMap);
                }
                IList<Tuple<CheckValue2DTools.NodeKey, Point, Vector, double>> cornenCrackDirection = CheckValue2DTools.GetCornenCrackDirection(crackAngels, rg, nodesMap, vertexesMap);
                // Takes the first data type as the reference list. elementIndexes maps each element
                // to its index in that list, and the code expects every data type list to use the
                // same order. First throws if no data reader produced any list.
                DataType firstDataType = reinfDataByType.Keys.First();
                Dictionary<IFemElement1D, int> elementIndexes = new Dictionary<IFemElement1D, int>();
                for (int i = 0; i < reinfDataByType[firstDataType].Count; i++)
                {
                    elementIndexes.Add(reinfDataByType[firstDataType][i].Element1D, i);
                }
                // Defaults to 0.0 when the member has no Member2DAttribute.
                double concreteCover = 0.0;
                if (slsResult.ModelDR2D.Member.GetAttribute<Member2DAttribute>() is Member2DAttribute member2DAttribute)
                {
                    concreteCover = member2DAttribute.ConcreteCover;
                }
                // Only the picked reinforcement and the picked element ID are passed. The returned
                // map therefore holds at most the corner entries for this bar's elements. Its
                // Item1 is used below as the crack angle.
                IDictionary<IFemElement1D, Tuple<double, double>> crackCornerElements1D = CheckValue2DTools.GetCrackCornerElements1D(cornenCrackDirection, new List<IReinforcement2D> {
            rf }, slsResult.ModelDR2D.AnalysisSetup.CrackSpacingLambda, nodesMap, slsResult, elementIndexes, reinfDataByType, checkValue, new HashSet<int> {
            reinforcementElement.ID }, concreteCover);
                DRCalcCase slsCalcCase = slsResult.CalcCase;
                checkValue.GetExtremeValues();
                // Builds a spatial index of the concrete mesh of the walls. The four lists hold
                // (id, coordinate) pairs, sorted further down. The two maps list, for each node or
                // vertex, the wall elements that touch it.
                List<Tuple<int, double>> nodeXs = new List<Tuple<int, double>>();
                List<Tuple<int, double>> nodeYs = new List<Tuple<int, double>>();
                List<Tuple<int, double>> vertexXs = new List<Tuple<int, double>>();
                List<Tuple<int, double>> vertexYs = new List<Tuple<int, double>>();
                Dictionary<int, IList<IAnalysisElemBase>> nodeElements = new Dictionary<int, IList<IAnalysisElemBase>>();
                Dictionary<int, IList<IAnalysisElemBase>> vertexElements = new Dictionary<int, IList<IAnalysisElemBase>>();
                var partsMap = CheckValue2DTools.GetPartsMap(slsResult);
                foreach (IFemElement2D femElement in slsResult.AnalysisModel.FemElements2D)
                {
                    // Elements with no part entry, or whose part is not a Wall2D, are skipped, so
                    // only wall concrete can give nodes near the bar.
                    if (!partsMap.ContainsKey(femElement))
                    {
                        continue;
                    }
                    MemberPart memberPart = slsResult.ModelDR2D.Member.Parts.FirstOrDefault((MemberPart it) => it.Id == partsMap[femElement]);
                    if (!(memberPart is Wall2D))
                    {
                        continue;
                    }
                    // A Quad4 element contributes 4 nodes and any other contributes 3. A node's
                    // coordinates are added only the first time it is seen, so each node id
                    // appears once in nodeXs and nodeYs. Its element list still gains every
                    // element that uses it.
                    for (int j = 0; j < (femElement.IsQuad4 ? 4 : 3); j++)
                    {
                        int idNodeInOrder = femElement.GetIdNodeInOrder(j);
                        if (!nodeElements.TryGetValue(idNodeInOrder, out var elements))
                        {
                            elements = new List<IAnalysisElemBase>();
                            nodeElements.Add(idNodeInOrder, elements);
                            Point point = nodesMap[idNodeInOrder];
                            nodeXs.Add(Tuple.Create(idNodeInOrder, point.X));
                            nodeYs.Add(Tuple.Create(idNodeInOrder, point.Y));
                        }
                        elements.Add(femElement);
                    }
                }
                foreach (IFemElement2DPoly polyElement in slsResult.AnalysisModel.FemElements2DPoly)
                {
                    if (!partsMap.ContainsKey(polyElement))
                    {
                        continue;
                    }
                    MemberPart memberPart = slsResult.ModelDR2D.Member.Parts.FirstOrDefault((MemberPart it) => it.Id == partsMap[polyElement]);
                    if (!(memberPart is Wall2D))
                    {
                        continue;
                    }
                    // A polygon element is registered under its grid node and under each of its
                    // vertices. Vertices are kept in the separate vertex lists and map.
                    int idGridNode = polyElement.IdGridNode;
                    if (!nodeElements.TryGetValue(idGridNode, out var elements))
                    {
                        elements = new List<IAnalysisElemBase>();
                        nodeElements.Add(idGridNode, elements);
                        Point gridPoint = nodesMap[idGridNode];
                        nodeXs.Add(Tuple.Create(idGridNode, gridPoint.X));
                        nodeYs.Add(Tuple.Create(idGridNode, gridPoint.Y));
                    }
                    elements.Add(polyElement);
                    foreach (int vertex in polyElement.Vertices)
                    {
                        if (!vertexElements.TryGetValue(vertex, out elements))
                        {
                            elements = new List<IAnalysisElemBase>();
                            vertexElements.Add(vertex, elements);
                            Point vertexPoint = vertexesMap[vertex];
                            vertexXs.Add(Tuple.Create(vertex, vertexPoint.X));
                            vertexYs.Add(Tuple.Create(vertex, vertexPoint.Y));
                        }
                        elements.Add(polyElement);
                    }
                }
                // Sorting by coordinate lets FindEdgeIndexes pick an index range between two
                // bounds on each axis. CrossList then keeps the ids found in both ranges.
                nodeXs = nodeXs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                nodeYs = nodeYs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                vertexXs = vertexXs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                vertexYs = vertexYs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                // rays and limitElementSizes start empty and are handed to GetClosestNodes for
                // every bar result. Whatever it stores there is shared between iterations.
                Dictionary<int, IList<Point>> rays = new Dictionary<int, IList<Point>>();
                Dictionary<IFemElement2D, double> limitElementSizes = new Dictionary<IFemElement2D, double>();
                // The first key of each map is the reference type. The final values are written
                // into the first reinforcement type's positions. Both First calls throw if no
                // reader returned results.
                ResultElement1DReader.ResultType firstReinfType = reinfResultsByType.Keys.First();
                ResultElement2DReader.ResultType firstConcreteType = concreteResultsByType.Keys.First();
                // For each 2D element, maps a result Index to that result's position in the first
                // concrete list. Example: element E with Index 0 at position 5 and Index 1 at
                // position 6 gives indexer[E] = {0: 5, 1: 6}. A bar result with Index 1 then reads
                // position 6 of every concrete type, so those lists must share the order. A
                // repeated Index for one element throws in Add.
                IDictionary<IAnalysisElemBase, IDictionary<int, int>> indexer = new Dictionary<IAnalysisElemBase, IDictionary<int, int>>();
                for (int k = 0; k < concreteResultsByType[firstConcreteType].Count; k++)
                {
                    if (!indexer.TryGetValue(concreteResultsByType[firstConcreteType][k].Element2D, out IDictionary<int, int> resultIndexes))
                    {
                        resultIndexes = new Dictionary<int, int>();
                        indexer.Add(concreteResultsByType[firstConcreteType][k].Element2D, resultIndexes);
                    }
                    resultIndexes.Add(concreteResultsByType[firstConcreteType][k].Index, k);
                }
                List<Tuple<IBaseBar2D, ResultElement1D>> barResults = new List<Tuple<IBaseBar2D, ResultElement1D>>();
                // lengthToEndMap is computed only on the first pass. rf never changes inside the
                // loop, so reinforcement2D equals rf from then on.
                IDictionary<int, double> lengthToEndMap = null;
                IReinforcement2D reinforcement2D = null;
                // Each pass handles one result element of the bar. Results of the other
                // reinforcement types, failure results and data are taken at the same index l, so
                // all those lists must be parallel to the first type's list.
                for (int l = 0; l < reinfResultsByType[firstReinfType].Count; l++)
                {
                    ResultElement1D resultElement = reinfResultsByType[firstReinfType][l];
                    if (reinforcement2D != rf)
                    {
                        lengthToEndMap = CheckValue1DTools.GetLengthToEndMap(rf, slsResult.AnalysisModel);
                        reinforcement2D = rf;
                    }
                    Point beginPoint = nodesMap[resultElement.Element1D.IdBeginNode];
                    Point endPoint = nodesMap[resultElement.Element1D.IdEndNode];
                    Vector barVector = endPoint - beginPoint;
                    Vector barDirection = barVector;
                    barDirection.Normalize();
                    // midPoint is the midpoint of the bar segment, passed by ref to
                    // GetClosestNodes. barNormal is the unit normal of the bar. barVector itself is not
                    // normalised, so beginPoint + barVector * t moves a fraction t along the bar.
                    Point midPoint = beginPoint + barVector / 2.0;
                    Vector barNormal = -barVector.Perpendicular();
                    barNormal.Normalize();
                    // The box starts as the bounding rectangle of the bar's two ends and is then
                    // widened around each embedment zone.
                    Rect rect = new Rect(beginPoint, endPoint);
                    IList<IEmbedmentZone> embedmentZones = null;
                    // The bond-limit data element of this result element supplies the embedment
                    // zones. Without one, a single default zone is used.
                    DataElement1D dataElement = slsResult.GetDataBondLimit1D(rf).FirstOrDefault((DataElement1D it) => it.Element1D.IdResultElement == resultElement.Element1D.IdResultElement);
                    embedmentZones = ((dataElement == null) ? new List<IEmbedmentZone> {
                    new EmbedmentZone(0.5, 0.0, 0.0)
                } : ((IList<IEmbedmentZone>)((DataBondLimitElement1D)dataElement).EmbedmentZones));
                    Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> barAxis = new Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>>(Tuple.Create(beginPoint, barVector), embedmentZones);
                    // The first zone widens the box behind the begin point by maximumDistance.
                    // Each zone widens it across the bar by ZPlus + maximumDistance and ZMinus -
                    // maximumDistance, up to the midpoint between its Position and the next zone's
                    // Position. The last zone reaches the end of the bar plus maximumDistance.
                    // Example: Positions 0.25 and 0.75 give zone ends at fractions 0.5 and 1.0.
                    for (int m = 0; m < embedmentZones.Count; m++)
                    {
                        if (m == 0)
                        {
                            Point extendedBegin = beginPoint - barDirection * maximumDistance;
                            Point beginEdge = extendedBegin + barNormal * (embedmentZones[m].ZPlus + maximumDistance);
                            rect.Union(beginEdge);
                            beginEdge = extendedBegin + barNormal * (embedmentZones[m].ZMinus - maximumDistance);
                            rect.Union(beginEdge);
                        }
                        double zoneBoundary = 1.0;
                        if (m < embedmentZones.Count - 1)
                        {
                            zoneBoundary = (embedmentZones[m].Position + embedmentZones[m + 1].Position) / 2.0;
                        }
                        Point zoneEnd = beginPoint + barVector * zoneBoundary;
                        if (m == embedmentZones.Count - 1)
                        {
                            zoneEnd += barDirection * maximumDistance;
                        }
                        Point zoneEdge = zoneEnd + barNormal * (embedmentZones[m].ZPlus + maximumDistance);
                        rect.Union(zoneEdge);
                        zoneEdge = zoneEnd + barNormal * (embedmentZones[m].ZMinus - maximumDistance);
                        rect.Union(zoneEdge);
                    }
                    // FindEdgeIndexes sets the begin and end indexes by ref. They are reset to -1
                    // before the vertex search so no value carries over from the node search. In a
                    // Rect, TopLeft holds the minimum X and Y, and TopRight.X and BottomLeft.Y
                    // hold the maximum X and Y. A failed search on either axis leaves the
                    // candidate list null.
                    int beginX = -1;
                    int endX = -1;
                    int beginY = -1;
                    int endY = -1;
                    IList<int> candidateNodes = ((!CheckValue1DTools.FindEdgeIndexes(nodeXs, rect.TopLeft.X, rect.TopRight.X, ref beginX, ref endX) || !CheckValue1DTools.FindEdgeIndexes(nodeYs, rect.TopLeft.Y, rect.BottomLeft.Y, ref beginY, ref endY)) ? null : CheckValue1DTools.CrossList(nodeXs, beginX, endX, nodeYs, beginY, endY));
                    beginX = -1;
                    endX = -1;
                    beginY = -1;
                    endY = -1;
                    IList<int> candidateVertexes = ((!CheckValue1DTools.FindEdgeIndexes(vertexXs, rect.TopLeft.X, rect.TopRight.X, ref beginX, ref endX) || !CheckValue1DTools.FindEdgeIndexes(vertexYs, rect.TopLeft.Y, rect.BottomLeft.Y, ref beginY, ref endY)) ? null : CheckValue1DTools.CrossList(vertexXs, beginX, endX, vertexYs, beginY, endY));
                    double maxValue = double.NaN;
                    // Only the first position of each result element is evaluated and written.
                    int positionIndex = 0;
                    // When no concrete node or vertex is near, NaN is stored as the value of this
                    // position, and the position is left out of barResults.
                    if (candidateNodes == null && candidateVertexes == null)
                    {
                        reinfResultsByType[firstReinfType][l].ResultPosition[positionIndex].SetValue(0, (float)maxValue);
                    }
                    else
                    {
                        // The positions of each reinforcement type, and the failure ones when
                        // failure maps exist, are gathered for this result so the check can read
                        // its inputs by type.
                        Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> reinfPositions = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
                        Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> failureReinfPositions = ((failureReinfResultsByType != null) ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null);
                        foreach (ResultElement1DReader.ResultType resultType in reinfResultsByType.Keys)
                        {
                            reinfPositions.Add(resultType, reinfResultsByType[resultType][l].ResultPosition[positionIndex]);
                            if (failureReinfResultsByType != null)
                            {
                                failureReinfPositions.Add(resultType, failureReinfResultsByType[resultType][l].ResultPosition[positionIndex]);
                            }
                        }
                        GetPosition(slsResult, resultElement.Element1D.ID, reinfResultsByType[firstReinfType][l].ResultPosition[positionIndex].Position);
                        // elementIndexes turns the FE element into its index in the data lists.
                        // That index selects the matching data element of every data type. A
                        // missing element throws KeyNotFoundException.
                        Dictionary<DataType, DataElement1D> dataElements = new Dictionary<DataType, DataElement1D>();
                        int elementIndex = elementIndexes[resultElement.Element1D];
                        foreach (DataType dataType in reinfDataByType.Keys)
                        {
                            dataElements.Add(dataType, reinfDataByType[dataType][elementIndex]);
                        }
                        // GetClosestNodes works from the candidate nodes and vertices, the node
                        // and vertex maps and the bar axis with its zones. Each returned tuple
                        // gives the node id (Item1), the concrete element it belongs to (Item3)
                        // and a value used as the crack angle (Item4).
                        foreach (Tuple<int, bool, IAnalysisElemBase, double> closestNode in CheckValue2DTools.GetClosestNodes(rays, candidateNodes, candidateVertexes, slsResult, nodeElements, vertexElements, nodesMap, vertexesMap, limitElementSizes, ref midPoint, increment, barAxis, maximumDistance))
                        {
                            IAnalysisElemBase node = closestNode.Item3;
                            Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> nodeMap = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                            Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> failureNodeMap = ((failureConcreteResultsByType != null) ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null);
                            // The concrete results of the node's element are taken at the same
                            // result Index as the bar result, through the indexer built above. A
                            // missing element or Index throws KeyNotFoundException.
                            int nodeElementIndex = indexer[node][resultElement.Index];
                            foreach (ResultElement2DReader.ResultType resultType in concreteResultsByType.Keys)
                            {
                                // FirstOrDefault stores null for a result type whose entry lacks
                                // this node id. The failure map is read from the same positions
                                // when it exists.
                                nodeMap.Add(resultType, concreteResultsByType[resultType][nodeElementIndex].ResultNodes.FirstOrDefault((ResultElement2DNode it) => it.NodeId == closestNode.Item1));
                                if (failureConcreteResultsByType != null)
                                {
                                    failureNodeMap.Add(resultType, failureConcreteResultsByType[resultType][nodeElementIndex].ResultNodes.FirstOrDefault((ResultElement2DNode it) => it.NodeId == closestNode.Item1));
                                }
                            }
                            MemberPart2D memberPart2D = slsResult.ModelDR2D.Member.Parts.OfType<MemberPart2D>().FirstOrDefault((MemberPart2D it) => it.Id == partsMap[node]);
                            // Besides the check's common values, the check gets the bar's length
                            // to its end, the crack spacing lambda and two setup flags stored as 1
                            // or 0.
                            Dictionary<string, double> namedValues = new Dictionary<string, double>();
                            foreach (string commonName in checkValue.ValuesCommon())
                            {
                                namedValues.Add(commonName, CommonTools.GetCommonValue(slsResult.AnalysisModel, resultElement.Element1D, node, commonName));
                            }
                            double endLength = lengthToEndMap[resultElement.Element1D.ID];
                            namedValues.Add("endLength", endLength);
                            namedValues.Add("lambda", slsResult.ModelDR2D.AnalysisSetup.CrackSpacingLambda);
                            namedValues.Add("calc_eps_cm", slsResult.ModelDR2D.AnalysisSetup.CrackEpsCm ? 1 : 0);
                            namedValues.Add("calcAlways", slsResult.ModelDR2D.AnalysisSetup.CrackNonAutomaticTensStiff ? 1 : 0);
                            // Bar elements at a concave corner use the corner crack angle for both
                            // thetar and thetarlt and get corner = 1. Other elements use the angle
                            // returned with the closest node.
                            if (crackCornerElements1D.ContainsKey(resultElement.Element1D))
                            {
                                namedValues.Add("thetar", crackCornerElements1D[resultElement.Element1D].Item1);
                                namedValues.Add("thetarlt", crackCornerElements1D[resultElement.Element1D].Item1);
                                namedValues.Add("corner", 1.0);
                            }
                            else
                            {
                                namedValues.Add("thetar", closestNode.Item4);
                                namedValues.Add("thetarlt", closestNode.Item4);
                            }
                            // GetValue's return value is kept for CheckValue and any other result
                            // type not handled by the switch. For W and Sr the value is read
                            // instead from the check's Values dictionary under "w" or "sr", with 0
                            // when the name is absent.
                            double nodeValue = checkValue.GetValue(reinfPositions, nodeMap, failureReinfPositions, failureNodeMap, dataElements, memberPart2D, rf, slsResult.ModelDR2D, slsCalcCase, namedValues);
                            switch (drawingSetup.CrackWidthResultType)
                            {
                                case CrackWidthResultType.W:
                                    if (!checkValue.Values.TryGetValue("w", out nodeValue))
                                    {
                                        nodeValue = 0;
                                    }
                                    break;
                                case CrackWidthResultType.Sr:
                                    if (!checkValue.Values.TryGetValue("sr", out nodeValue))
                                    {
                                        nodeValue = 0;
                                    }
                                    break;
                            }
                            if (double.IsNaN(nodeValue))
                            {
                                nodeValue = 0;
                            }
                            // maxValue starts as NaN, so the first node sets it and later nodes keep
                            // the largest value. Example: node values 0.12, NaN (0) and 0.30 give
                            // 0.30.
                            if (double.IsNaN(maxValue))
                            {
                                maxValue = nodeValue;
                            }
                            else
                            {
                                maxValue = Math.Max(nodeValue, maxValue);
                            }
                            // For a corner element only the first closest node is evaluated,
                            // because the corner angle does not depend on the node.
                            if (crackCornerElements1D.ContainsKey(resultElement.Element1D))
                            {
                                break;
                            }
                        }
                        // The largest node value is written as float into value slot 0 of the
                        // first reinforcement type's first position. The tooltip and chart read
                        // their values from there.
                        reinfResultsByType[firstReinfType][l].ResultPosition[positionIndex].SetValue(0, (float)maxValue);
                        barResults.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(rf, reinfResultsByType[firstReinfType][l]));
                    }
                }
                // Only results that had candidate concrete points are in barResults. When none
                // did, nothing is drawn and null is returned at the end.
                if (barResults.Count > 0)
                {
                    IValueConverter converter = null;
                    string valueName = string.Empty;
                    // Each result type gets its own converter and value name. Any other type
                    // leaves converter null and the value name empty.
                    switch (drawingSetup.CrackWidthResultType)
                    {
                        case CrackWidthResultType.CheckValue:
                            converter = new CheckValueConverter();
                            valueName = "w/wlim";
                            break;
                        case CrackWidthResultType.W:
                            converter = new CrackWidthConverter();
                            valueName = "w";
                            break;
                        case CrackWidthResultType.Sr:
                            converter = new PLConverter();
                            valueName = "sr";
                            break;
                    }
                    if (tooltip)
                    {
                        // The tooltip uses only the first collected bar result. Its Index selects
                        // the increment coefficient, which supplies the sub-case and coefficient
                        // shown with the value.
                        double value = barResults[0].Item2.ResultPosition[0].GetValue(0);
                        ResultTooltipData tooltipData = new ResultTooltipData
                        {
                            X = x,
                            Z = y,
                            Converter = converter,
                            ValueName = valueName
                        };
                        IncrementCoefficient incrementCoefficient = slsResult.IncrementCoefficients.ElementAt(barResults[0].Item2.Index);
                        tooltipData.Value = new ChartDataValue
                        {
                            SubCaseType = incrementCoefficient.SubCase,
                            Coefficient = (double)incrementCoefficient.Coefficient,
                            Value = value
                        };
                        return tooltipData;
                    }
                    {
                        // Chart path: one ChartDataValue for each collected bar result, ordered by
                        // result Index. Each entry gets the increment coefficient at that Index.
                        ResultChartData resultChartData = new ResultChartData
                        {
                            X = x,
                            Z = y,
                            Converter = converter,
                            ValueName = valueName
                        };
                        resultChartData.Values = new List<ChartDataValue>();
                        foreach (Tuple<IBaseBar2D, ResultElement1D> barResult in from it in barResults
                                                                              orderby it.Item2.Index
                                                                              select it)
                        {
                            double value = barResult.Item2.ResultPosition[0].GetValue(0);
                            IncrementCoefficient incrementCoefficient = slsResult.IncrementCoefficients.ElementAt(barResult.Item2.Index);
                            ChartDataValue chartValue = new ChartDataValue
                            {
                                SubCaseType = incrementCoefficient.SubCase,
                                Coefficient = (double)incrementCoefficient.Coefficient,
                                Value = value
                            };
                            resultChartData.Values.Add(chartValue);
                        }
                        return resultChartData;
                    }
                }
            }
            // Reached only when no bar result had candidate concrete nodes or vertices.
            return null;
        }
    }
}
