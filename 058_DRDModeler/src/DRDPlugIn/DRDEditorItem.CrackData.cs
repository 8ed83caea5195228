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
        /// Finds the reinforcement bar element at (x, y) and works out the crack value for every
        /// result position of that bar. With tooltip true it uses only the current increment and
        /// returns one ResultTooltipData. With tooltip false it passes -1 as the increment and
        /// returns a ResultChartData sorted by increment index. It returns null when no bar lies at
        /// the point, when no SLS check exists, or when no position gets a value.
        /// </summary>
        private ResultBaseData GetResultDataCrack(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            DRDResult drdresult = GetDRDResultForDrawing(model2D, setupData, CombinationType.SLS, null);
            DRDResultSLS dRDResultSLS = drdresult as DRDResultSLS;
            // Only a 1D reinforcement element can be evaluated, so a point that hits only concrete
            // or nothing ends the lookup here with null.
            IFemElement1D reinforcementElement = dRDResultSLS.ResultMap.GetReinforcementElement(x, y);
            if (reinforcementElement == null)
            {
                return null;
            }
            OneCheck slscheckResult = GetSLSResultCheck(Data.CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
            if (slscheckResult == null)
            {
                return null;
            }
            CheckCrackWidthSetting crackWidthSettings = CheckDispatcher.GetCrackWidthSettings(this.myWsData);
            // The model type of the extreme crack result decides which SLS model is made active.
            // Every later read of 1D and 2D results therefore comes from that model.
            CrackWidthCheckResData extremeResult2 = GetCrackWidthExtremeResult(checkResultsData, dRDDrawingSetup.CrackWidthResultType, -1, out var type);
            dRDResultSLS.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(extremeResult2.ModelType));
            CheckValue1D2 checkValue = new CrackCheckValue1D(slscheckResult.CheckName, dRDResultSLS.ActiveModel.Model, crackWidthSettings.GetWstLimit(), crackWidthSettings.GetWltLimit());
            // Only a tooltip is pinned to one increment. The chart passes -1, which the result
            // getters receive in place of a single increment index.
            int increment = (tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(dRDResultSLS, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)) : (-1));
            // A missing SLS check has already returned null above, so this null check always
            // passes here.
            if (slscheckResult != null)
            {
                Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> dictionary = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>> dictionary2 = null;
                Dictionary<DataType, List<DataElement1D>> dictionary3 = new Dictionary<DataType, List<DataElement1D>>();
                Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> dictionary4 = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> dictionary5 = null;
                // failureIncrement stays -1 unless the last Failure increment is at or before the requested
                // increment. It is then used as the reference increment for the second set of
                // results.
                int failureIncrement = -1;
                IEnumerable<int> source = dRDResultSLS.SubCaseIncrementInxs(SubCaseType.Failure);
                if (source.Any())
                {
                    int lastFailureIncrement = source.Max();
                    // With increment = -1, as for the chart, no Failure increment can satisfy this test,
                    // so failureIncrement stays -1 and no second set is read.
                    if (lastFailureIncrement <= increment)
                    {
                        failureIncrement = lastFailureIncrement;
                    }
                    // Separate dictionaries are created only when the Failure increment comes
                    // strictly earlier. The equal case reuses the main dictionaries further below.
                    if (lastFailureIncrement < increment)
                    {
                        dictionary2 = new Dictionary<ResultElement1DReader.ResultType, List<ResultElement1D>>();
                        dictionary5 = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
                    }
                }
                // The readers are grouped by result type so that each type is fetched once, even
                // when several named values read from it.
                IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> valueReaders1D = checkValue.GetValueReaders1D();
                List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> reinfReaderGroups = new List<Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (IGrouping<ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>>> item in from it in valueReaders1D
                                                                                                                                                 where it.Value != null
                                                                                                                                                 group it by it.Value.Item1)
                {
                    List<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
                    foreach (KeyValuePair<string, Tuple<ResultElement1DReader.ResultType, int>> item2 in item)
                    {
                        readerColumns.Add(Tuple.Create(item2.Key, item2.Value.Item2));
                    }
                    Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> item3 = Tuple.Create(item.Key, (IList<Tuple<string, int>>)readerColumns);
                    reinfReaderGroups.Add(item3);
                }
                IDictionary<string, Tuple<DataType, int>> dataValueReaders1D = checkValue.GetDataValueReaders1D();
                List<Tuple<DataType, IList<Tuple<string, int>>>> dataReaderGroups = new List<Tuple<DataType, IList<Tuple<string, int>>>>();
                foreach (IGrouping<DataType, KeyValuePair<string, Tuple<DataType, int>>> item4 in from it in dataValueReaders1D
                                                                                                  where it.Value != null
                                                                                                  group it by it.Value.Item1)
                {
                    IList<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
                    foreach (KeyValuePair<string, Tuple<DataType, int>> item5 in item4)
                    {
                        readerColumns.Add(Tuple.Create(item5.Key, item5.Value.Item2));
                    }
                    Tuple<DataType, IList<Tuple<string, int>>> item6 = Tuple.Create(item4.Key, (IList<Tuple<string, int>>)readerColumns);
                    dataReaderGroups.Add(item6);
                }
                // Maps the FEM element back to its structural reinforcement. First throws if the
                // element belongs to no mapped 1D structure or if no reinforcement has that Id.
                KeyValuePair<int, IList<IFemElement1D>> reinf1 = dRDResultSLS.AnalysisModel.MapStructuralElem1D.First((KeyValuePair<int, IList<IFemElement1D>> it) => it.Value.Contains(reinforcementElement));
                IReinforcement2D rf = model2D.Member.AllReinforcements.First((IReinforcement2D rit) => rit.Id == reinf1.Key);
                foreach (Tuple<ResultElement1DReader.ResultType, IList<Tuple<string, int>>> item7 in reinfReaderGroups)
                {
                    IEnumerable<ResultElement1DBase> result1D = dRDResultSLS.GetResult1D(item7.Item1, reinforcementElement.ID, increment);
                    if (result1D != null)
                    {
                        if (!dictionary.TryGetValue(item7.Item1, out var value))
                        {
                            value = new List<ResultElement1D>();
                            dictionary.Add(item7.Item1, value);
                        }
                        foreach (ResultElement1D item8 in result1D.OfType<ResultElement1D>())
                        {
                            value.Add(item8);
                        }
                    }
                    // Reads the same bar at the Failure increment, but only when dictionary2 was
                    // created, which needs failureIncrement < increment.
                    if (failureIncrement > -1 && failureIncrement < increment)
                    {
                        result1D = dRDResultSLS.GetResult1D(item7.Item1, reinforcementElement.ID, failureIncrement);
                        if (result1D != null)
                        {
                            if (!dictionary2.TryGetValue(item7.Item1, out var value2))
                            {
                                value2 = new List<ResultElement1D>();
                                dictionary2.Add(item7.Item1, value2);
                            }
                            foreach (ResultElement1D item9 in result1D.OfType<ResultElement1D>())
                            {
                                value2.Add(item9);
                            }
                        }
                    }
                }
                foreach (Tuple<DataType, IList<Tuple<string, int>>> item10 in dataReaderGroups)
                {
                    IEnumerable<DataElement1D> dataResult1D = dRDResultSLS.GetData1D(item10.Item1, reinforcementElement.ID);
                    if (dataResult1D != null)
                    {
                        if (!dictionary3.TryGetValue(item10.Item1, out var value3))
                        {
                            value3 = new List<DataElement1D>();
                            dictionary3.Add(item10.Item1, value3);
                        }
                        value3.AddRange(dataResult1D);
                    }
                }
                IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> valueReaders2D = checkValue.GetValueReaders2D();
                List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> concreteReaderGroups = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (IGrouping<ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>>> item11 in from it in valueReaders2D
                                                                                                                                                 where it.Value != null
                                                                                                                                                 group it by it.Value.Item1)
                {
                    IList<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
                    foreach (KeyValuePair<string, Tuple<ResultElement2DReader.ResultType, int>> item12 in item11)
                    {
                        readerColumns.Add(Tuple.Create(item12.Key, item12.Value.Item2));
                    }
                    Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> item13 = Tuple.Create(item11.Key, (IList<Tuple<string, int>>)readerColumns);
                    concreteReaderGroups.Add(item13);
                }
                // 2D results are collected from every Wall2D part, because the concrete nodes next
                // to the bar may belong to any wall.
                foreach (Wall2D item14 in dRDResultSLS.ModelDR2D.Member.Parts.OfType<Wall2D>())
                {
                    foreach (Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> item15 in concreteReaderGroups)
                    {
                        IEnumerable<ResultElement2D> result2D = dRDResultSLS.GetResult2D(item15.Item1, item14, increment);
                        if (result2D != null)
                        {
                            if (!dictionary4.TryGetValue(item15.Item1, out var value4))
                            {
                                value4 = new List<ResultElement2D>();
                                dictionary4.Add(item15.Item1, value4);
                            }
                            value4.AddRange(result2D);
                        }
                        if (failureIncrement <= -1 || failureIncrement >= increment)
                        {
                            continue;
                        }
                        result2D = dRDResultSLS.GetResult2D(item15.Item1, item14, failureIncrement);
                        if (result2D != null)
                        {
                            if (!dictionary5.TryGetValue(item15.Item1, out var value5))
                            {
                                value5 = new List<ResultElement2D>();
                                dictionary5.Add(item15.Item1, value5);
                            }
                            value5.AddRange(result2D);
                        }
                    }
                }
                // When the requested increment is itself the last Failure increment, the
                // Failure-side inputs are the same results as the current ones.
                if (failureIncrement == increment)
                {
                    dictionary2 = dictionary;
                    dictionary5 = dictionary4;
                }
                List<IRegion2D> parts = new List<IRegion2D>();
                foreach (Wall2D item16 in dRDResultSLS.ModelDR2D.Member.Parts.OfType<Wall2D>())
                {
                    parts.Add(item16.Geometry);
                }
                Dictionary<int, Point> nodesMap = dRDResultSLS.AnalysisModel.MapedNodes.ToDictionary((KeyValuePair<int, CI.Geometry3D.IPoint3D> it) => it.Key, (KeyValuePair<int, CI.Geometry3D.IPoint3D> it) => new Point(it.Value.X, it.Value.Y));
                Dictionary<int, Point> vertexesMap = dRDResultSLS.AnalysisModel.Vertices.ToDictionary((IVertex it) => it.ID, (IVertex it) => new Point(((CI.Geometry3D.IPoint3D)it).X, ((CI.Geometry3D.IPoint3D)it).Y));
                double maximumDistance = dRDResultSLS.AnalysisModel.MeshSetupData.ElementSize;
                // Merges all wall outlines into one region. Its concave corners are where corner
                // crack directions are computed.
                IRegion2D rg = Member2DHelper.RegionsOutline(parts, true, null, null);
                IList<Tuple<int, Point, Vector, Vector>> concaveVertexes = Member2DHelper.GetConcaveVertexes(rg, true);
                IDictionary<CheckValue2DTools.NodeKey, Tuple<double, Vector>> crackAngels = null;
                // Without concave corners crackAngels stays null and is passed on as null to
                // GetCornenCrackDirection.
                if (concaveVertexes != null && concaveVertexes.Count > 0)
                {
                    IDictionary<CheckValue2DTools.NodeKey, IList<Tuple<CheckValue2DTools.NodeKey, IList<IAnalysisElemBase>>>> nodesMap2 = CheckValue2DTools.GetNodeByPoint(dRDResultSLS, concaveVertexes.Select((Tuple<int, Point, Vector, Vector> it) => it.Item2).ToList(), nodesMap, vertexesMap, maximumDistance);
                    crackAngels = CheckValue2DTools.GetAngleOfCracks(dRDResultSLS, nodesMap2, increment, nodesMap, vertexesMap);
                }
                IList<Tuple<CheckValue2DTools.NodeKey, Point, Vector, double>> cornenCrackDirection = CheckValue2DTools.GetCornenCrackDirection(crackAngels, rg, nodesMap, vertexesMap);
                // Takes the first data type as the reference list. dictionary6 maps each element
                // to its index in that list, and the code expects every data type list to use the
                // same order. First throws if no data reader produced any list.
                DataType key = dictionary3.Keys.First();
                Dictionary<IFemElement1D, int> dictionary6 = new Dictionary<IFemElement1D, int>();
                for (int i = 0; i < dictionary3[key].Count; i++)
                {
                    dictionary6.Add(dictionary3[key][i].Element1D, i);
                }
                double concreteCover = 0.0;
                if (dRDResultSLS.ModelDR2D.Member.GetAttribute<Member2DAttribute>() is Member2DAttribute member2DAttribute)
                {
                    concreteCover = member2DAttribute.ConcreteCover;
                }
                // Computes corner crack data only for this one bar and this one element ID. Item1
                // of each entry is used below as the crack angle, in place of the angle from the
                // nearest node.
                IDictionary<IFemElement1D, Tuple<double, double>> crackCornerElements1D = CheckValue2DTools.GetCrackCornerElements1D(cornenCrackDirection, new List<IReinforcement2D> {
            rf }, dRDResultSLS.ModelDR2D.AnalysisSetup.CrackSpacingLambda, nodesMap, dRDResultSLS, dictionary6, dictionary3, checkValue, new HashSet<int> {
            reinforcementElement.ID }, concreteCover);
                DRCalcCase sLSCalcCase = dRDResultSLS.CalcCase;
                checkValue.GetExtremeValues();
                List<Tuple<int, double>> nodeXs = new List<Tuple<int, double>>();
                List<Tuple<int, double>> nodeYs = new List<Tuple<int, double>>();
                List<Tuple<int, double>> vertexXs = new List<Tuple<int, double>>();
                List<Tuple<int, double>> vertexYs = new List<Tuple<int, double>>();
                Dictionary<int, IList<IAnalysisElemBase>> dictionary7 = new Dictionary<int, IList<IAnalysisElemBase>>();
                Dictionary<int, IList<IAnalysisElemBase>> dictionary8 = new Dictionary<int, IList<IAnalysisElemBase>>();
                var partsMap = CheckValue2DTools.GetPartsMap(dRDResultSLS);
                // Builds, for each wall node, the elements around it, plus lists of node X and Y
                // coordinates. A node is added to the coordinate lists only the first time it is
                // met, so each node appears once.
                foreach (IFemElement2D item17 in dRDResultSLS.AnalysisModel.FemElements2D)
                {
                    if (!partsMap.ContainsKey(item17))
                    {
                        continue;
                    }
                    MemberPart memberPart = dRDResultSLS.ModelDR2D.Member.Parts.FirstOrDefault((MemberPart it) => it.Id == partsMap[item17]);
                    if (!(memberPart is Wall2D))
                    {
                        continue;
                    }
                    // A quad element has 4 nodes and a triangle has 3.
                    for (int j = 0; j < (item17.IsQuad4 ? 4 : 3); j++)
                    {
                        int idNodeInOrder = item17.GetIdNodeInOrder(j);
                        if (!dictionary7.TryGetValue(idNodeInOrder, out var value6))
                        {
                            value6 = new List<IAnalysisElemBase>();
                            dictionary7.Add(idNodeInOrder, value6);
                            Point point = nodesMap[idNodeInOrder];
                            nodeXs.Add(Tuple.Create(idNodeInOrder, point.X));
                            nodeYs.Add(Tuple.Create(idNodeInOrder, point.Y));
                        }
                        value6.Add(item17);
                    }
                }
                foreach (IFemElement2DPoly item18 in dRDResultSLS.AnalysisModel.FemElements2DPoly)
                {
                    if (!partsMap.ContainsKey(item18))
                    {
                        continue;
                    }
                    MemberPart memberPart2 = dRDResultSLS.ModelDR2D.Member.Parts.FirstOrDefault((MemberPart it) => it.Id == partsMap[item18]);
                    if (!(memberPart2 is Wall2D))
                    {
                        continue;
                    }
                    // A polygonal element has one grid node, kept with the FEM nodes, plus
                    // vertices, which are kept in a separate set of maps and lists.
                    int idGridNode = item18.IdGridNode;
                    if (!dictionary7.TryGetValue(idGridNode, out var value7))
                    {
                        value7 = new List<IAnalysisElemBase>();
                        dictionary7.Add(idGridNode, value7);
                        Point point2 = nodesMap[idGridNode];
                        nodeXs.Add(Tuple.Create(idGridNode, point2.X));
                        nodeYs.Add(Tuple.Create(idGridNode, point2.Y));
                    }
                    value7.Add(item18);
                    foreach (int vertex in item18.Vertices)
                    {
                        if (!dictionary8.TryGetValue(vertex, out value7))
                        {
                            value7 = new List<IAnalysisElemBase>();
                            dictionary8.Add(vertex, value7);
                            Point point3 = vertexesMap[vertex];
                            vertexXs.Add(Tuple.Create(vertex, point3.X));
                            vertexYs.Add(Tuple.Create(vertex, point3.Y));
                        }
                        value7.Add(item18);
                    }
                }
                // The coordinate lists are sorted so that FindEdgeIndexes can find the index range
                // inside a rectangle's X or Y bounds. CrossList then intersects the two ranges.
                nodeXs = nodeXs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                nodeYs = nodeYs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                vertexXs = vertexXs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                vertexYs = vertexYs.OrderBy((Tuple<int, double> it) => it.Item2).ToList();
                Dictionary<int, IList<Point>> rays = new Dictionary<int, IList<Point>>();
                Dictionary<IFemElement2D, double> limitElementSizes = new Dictionary<IFemElement2D, double>();
                // The first result type gives the list walked position by position, and the first
                // 2D type gives the element index. All types are expected to share the same order.
                // First throws if a dictionary is empty.
                ResultElement1DReader.ResultType key3 = dictionary.Keys.First();
                ResultElement2DReader.ResultType key4 = dictionary4.Keys.First();
                // indexer maps a 2D element and its result Index to a position k in the 2D lists,
                // so that a node's results can be found for the same increment as the bar result.
                IDictionary<IAnalysisElemBase, IDictionary<int, int>> indexer = new Dictionary<IAnalysisElemBase, IDictionary<int, int>>();
                for (int k = 0; k < dictionary4[key4].Count; k++)
                {
                    if (!indexer.TryGetValue(dictionary4[key4][k].Element2D, out IDictionary<int, int> value8))
                    {
                        value8 = new Dictionary<int, int>();
                        indexer.Add(dictionary4[key4][k].Element2D, value8);
                    }
                    value8.Add(dictionary4[key4][k].Index, k);
                }
                List<Tuple<IBaseBar2D, ResultElement1D>> barResults = new List<Tuple<IBaseBar2D, ResultElement1D>>();
                IDictionary<int, double> lengthToEndMap = null;
                IReinforcement2D reinforcement2D = null;
                for (int l = 0; l < dictionary[key3].Count; l++)
                {
                    ResultElement1D resultElement = dictionary[key3][l];
                    // The length-to-end map depends only on the reinforcement. Since rf never
                    // changes inside the loop, it is computed once, on the first pass.
                    if (reinforcement2D != rf)
                    {
                        lengthToEndMap = CheckValue1DTools.GetLengthToEndMap(rf, dRDResultSLS.AnalysisModel);
                        reinforcement2D = rf;
                    }
                    Point point3D = nodesMap[resultElement.Element1D.IdBeginNode];
                    Point point3D2 = nodesMap[resultElement.Element1D.IdEndNode];
                    Vector vector = point3D2 - point3D;
                    Vector vector2 = vector;
                    vector2.Normalize();
                    // point3D3 is the midpoint of the bar segment, passed by ref to
                    // GetClosestNodes. vector3 is the unit normal of the bar. vector itself is not
                    // normalised, so point3D + vector * t moves a fraction t along the bar.
                    Point point3D3 = point3D + vector / 2.0;
                    Vector vector3 = -vector.Perpendicular();
                    vector3.Normalize();
                    Rect rect = new Rect(point3D, point3D2);
                    IList<IEmbedmentZone> embedmentZones = null;
                    DataElement1D dataElement = dRDResultSLS.GetDataBondLimit1D(rf).FirstOrDefault((DataElement1D it) => it.Element1D.IdResultElement == resultElement.Element1D.IdResultElement);
                    // With no bond-limit data the bar gets one embedment zone at its middle (0.5)
                    // with zero width on both sides.
                    embedmentZones = ((dataElement == null) ? new List<IEmbedmentZone> {
                    new EmbedmentZone(0.5, 0.0, 0.0)
                } : ((IList<IEmbedmentZone>)((DataBondLimitElement1D)dataElement).EmbedmentZones));
                    Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> barAxis = new Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>>(Tuple.Create(point3D, vector), embedmentZones);
                    // Widens the bar's bounding box to cover every embedment zone plus one mesh
                    // element size on each side and past both ends. Only nodes inside this box are
                    // looked at. Each zone reaches from its own Position to halfway to the next
                    // zone's Position, and the last zone reaches to the bar end (1.0).
                    for (int m = 0; m < embedmentZones.Count; m++)
                    {
                        if (m == 0)
                        {
                            Point point8 = point3D - vector2 * maximumDistance;
                            Point point9 = point8 + vector3 * (embedmentZones[m].ZPlus + maximumDistance);
                            rect.Union(point9);
                            point9 = point8 + vector3 * (embedmentZones[m].ZMinus - maximumDistance);
                            rect.Union(point9);
                        }
                        double zoneBoundary = 1.0;
                        if (m < embedmentZones.Count - 1)
                        {
                            zoneBoundary = (embedmentZones[m].Position + embedmentZones[m + 1].Position) / 2.0;
                        }
                        Point point3D4 = point3D + vector * zoneBoundary;
                        if (m == embedmentZones.Count - 1)
                        {
                            point3D4 += vector2 * maximumDistance;
                        }
                        Point point3D5 = point3D4 + vector3 * (embedmentZones[m].ZPlus + maximumDistance);
                        rect.Union(point3D5);
                        point3D5 = point3D4 + vector3 * (embedmentZones[m].ZMinus - maximumDistance);
                        rect.Union(point3D5);
                    }
                    int begin = -1;
                    int end = -1;
                    int begin2 = -1;
                    int end2 = -1;
                    // The list of candidate nodes is null when no coordinate falls inside the box
                    // along either axis.
                    IList<int> candidateNodes = ((!CheckValue1DTools.FindEdgeIndexes(nodeXs, rect.TopLeft.X, rect.TopRight.X, ref begin, ref end) || !CheckValue1DTools.FindEdgeIndexes(nodeYs, rect.TopLeft.Y, rect.BottomLeft.Y, ref begin2, ref end2)) ? null : CheckValue1DTools.CrossList(nodeXs, begin, end, nodeYs, begin2, end2));
                    begin = -1;
                    end = -1;
                    begin2 = -1;
                    end2 = -1;
                    IList<int> candidateVertexes = ((!CheckValue1DTools.FindEdgeIndexes(vertexXs, rect.TopLeft.X, rect.TopRight.X, ref begin, ref end) || !CheckValue1DTools.FindEdgeIndexes(vertexYs, rect.TopLeft.Y, rect.BottomLeft.Y, ref begin2, ref end2)) ? null : CheckValue1DTools.CrossList(vertexXs, begin, end, vertexYs, begin2, end2));
                    double maxValue = double.NaN;
                    int positionIndex = 0;
                    // When no concrete node or vertex is near, NaN is stored as the value of this
                    // position, and the position is left out of barResults.
                    if (candidateNodes == null && candidateVertexes == null)
                    {
                        dictionary[key3][l].ResultPosition[positionIndex].SetValue(0, (float)maxValue);
                    }
                    else
                    {
                        Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> dictionary9 = new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>();
                        Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> dictionary10 = ((dictionary2 != null) ? new Dictionary<ResultElement1DReader.ResultType, ResultElement1DPosition>() : null);
                        foreach (ResultElement1DReader.ResultType key5 in dictionary.Keys)
                        {
                            dictionary9.Add(key5, dictionary[key5][l].ResultPosition[positionIndex]);
                            if (dictionary2 != null)
                            {
                                dictionary10.Add(key5, dictionary2[key5][l].ResultPosition[positionIndex]);
                            }
                        }
                        // The return value of this call is not used.
                        GetPosition(dRDResultSLS, resultElement.Element1D.ID, dictionary[key3][l].ResultPosition[positionIndex].Position);
                        Dictionary<DataType, DataElement1D> dictionary11 = new Dictionary<DataType, DataElement1D>();
                        int elementIndex = dictionary6[resultElement.Element1D];
                        foreach (DataType key6 in dictionary3.Keys)
                        {
                            dictionary11.Add(key6, dictionary3[key6][elementIndex]);
                        }
                        foreach (Tuple<int, bool, IAnalysisElemBase, double> item19 in CheckValue2DTools.GetClosestNodes(rays, candidateNodes, candidateVertexes, dRDResultSLS, dictionary7, dictionary8, nodesMap, vertexesMap, limitElementSizes, ref point3D3, increment, barAxis, maximumDistance))
                        {
                            IAnalysisElemBase node = item19.Item3;
                            Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> nodeMap = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
                            Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode> dictionary12 = ((dictionary5 != null) ? new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>() : null);
                            // Finds the 2D result record for this node's element at the same
                            // increment Index as the bar result.
                            int nodeElementIndex = indexer[node][resultElement.Index];
                            foreach (ResultElement2DReader.ResultType key7 in dictionary4.Keys)
                            {
                                nodeMap.Add(key7, dictionary4[key7][nodeElementIndex].ResultNodes.FirstOrDefault((ResultElement2DNode it) => it.NodeId == item19.Item1));
                                if (dictionary5 != null)
                                {
                                    dictionary12.Add(key7, dictionary5[key7][nodeElementIndex].ResultNodes.FirstOrDefault((ResultElement2DNode it) => it.NodeId == item19.Item1));
                                }
                            }
                            MemberPart2D memberPart2D = dRDResultSLS.ModelDR2D.Member.Parts.OfType<MemberPart2D>().FirstOrDefault((MemberPart2D it) => it.Id == partsMap[node]);
                            Dictionary<string, double> dictionary13 = new Dictionary<string, double>();
                            foreach (string item20 in checkValue.ValuesCommon())
                            {
                                dictionary13.Add(item20, CommonTools.GetCommonValue(dRDResultSLS.AnalysisModel, resultElement.Element1D, node, item20));
                            }
                            double value9 = lengthToEndMap[resultElement.Element1D.ID];
                            dictionary13.Add("endLength", value9);
                            dictionary13.Add("lambda", dRDResultSLS.ModelDR2D.AnalysisSetup.CrackSpacingLambda);
                            dictionary13.Add("calc_eps_cm", dRDResultSLS.ModelDR2D.AnalysisSetup.CrackEpsCm ? 1 : 0);
                            dictionary13.Add("calcAlways", dRDResultSLS.ModelDR2D.AnalysisSetup.CrackNonAutomaticTensStiff ? 1 : 0);
                            // A bar element at a concave corner uses the corner crack angle for
                            // both the short-term and the long-term angle, and is flagged with
                            // "corner" = 1.
                            if (crackCornerElements1D.ContainsKey(resultElement.Element1D))
                            {
                                dictionary13.Add("thetar", crackCornerElements1D[resultElement.Element1D].Item1);
                                dictionary13.Add("thetarlt", crackCornerElements1D[resultElement.Element1D].Item1);
                                dictionary13.Add("corner", 1.0);
                            }
                            else
                            {
                                dictionary13.Add("thetar", item19.Item4);
                                dictionary13.Add("thetarlt", item19.Item4);
                            }
                            double nodeValue = checkValue.GetValue(dictionary9, nodeMap, dictionary10, dictionary12, dictionary11, memberPart2D, rf, dRDResultSLS.ModelDR2D, sLSCalcCase, dictionary13);
                            // For W and Sr the returned check value is replaced by the named
                            // intermediate value, or 0 if it is missing. For CheckValue the
                            // returned value is kept.
                            switch (dRDDrawingSetup.CrackWidthResultType)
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
                            // NaN is treated as 0, so the running maximum below is never NaN after
                            // the first node.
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
                            // A corner element takes the value of the first node only. Its angle
                            // does not depend on the node, so the other nodes are skipped.
                            if (crackCornerElements1D.ContainsKey(resultElement.Element1D))
                            {
                                break;
                            }
                        }
                        // The computed value overwrites slot 0 of the first result position, which
                        // is the only slot read when building the output.
                        dictionary[key3][l].ResultPosition[positionIndex].SetValue(0, (float)maxValue);
                        barResults.Add(Tuple.Create<IBaseBar2D, ResultElement1D>(rf, dictionary[key3][l]));
                    }
                }
                if (barResults.Count > 0)
                {
                    IValueConverter converter = null;
                    string valueName = string.Empty;
                    switch (dRDDrawingSetup.CrackWidthResultType)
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
                        // A tooltip reads one increment, so only the first collected entry is
                        // used.
                        double value = barResults[0].Item2.ResultPosition[0].GetValue(0);
                        ResultTooltipData tooltipData = new ResultTooltipData
                        {
                            X = x,
                            Z = y,
                            Converter = converter,
                            ValueName = valueName
                        };
                        // ElementAt uses the result Index as a position in IncrementCoefficients,
                        // so the two must line up.
                        IncrementCoefficient incrementCoefficient = dRDResultSLS.IncrementCoefficients.ElementAt(barResults[0].Item2.Index);
                        tooltipData.Value = new ChartDataValue
                        {
                            SubCaseType = incrementCoefficient.SubCase,
                            Coefficient = (double)incrementCoefficient.Coefficient,
                            Value = value
                        };
                        return tooltipData;
                    }
                    {
                        ResultChartData resultChartData = new ResultChartData
                        {
                            X = x,
                            Z = y,
                            Converter = converter,
                            ValueName = valueName
                        };
                        resultChartData.Values = new List<ChartDataValue>();
                        // Chart points are put in increment order, so the X axis runs through the
                        // load steps in sequence.
                        foreach (Tuple<IBaseBar2D, ResultElement1D> item21 in from it in barResults
                                                                              orderby it.Item2.Index
                                                                              select it)
                        {
                            double value2 = item21.Item2.ResultPosition[0].GetValue(0);
                            IncrementCoefficient incrementCoefficient2 = dRDResultSLS.IncrementCoefficients.ElementAt(item21.Item2.Index);
                            ChartDataValue item22 = new ChartDataValue
                            {
                                SubCaseType = incrementCoefficient2.SubCase,
                                Coefficient = (double)incrementCoefficient2.Coefficient,
                                Value = value2
                            };
                            resultChartData.Values.Add(item22);
                        }
                        return resultChartData;
                    }
                }
            }
            return null;
        }
    }
}
