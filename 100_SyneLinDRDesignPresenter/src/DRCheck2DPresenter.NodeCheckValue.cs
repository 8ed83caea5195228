/*
 * Draws a check value over the finite-element mesh of member parts into one or more 2D scenes and
 * builds a matching legend. DrawPartValue reads node and point results for each part at the
 * requested increment, and optionally at the last computed increment, then lets the CheckValueNode
 * compute one scalar per result node and point. Element ids gathered while reading results decide
 * which triangle and quad elements each scene receives. Coordinates are the model points as they
 * are, the points transformed by the matrix, or points shifted by two further entries of the
 * node's Values dictionary, scaled to the model size. Contour or plain scalar drawing is chosen by
 * the converter's type, and the legend follows the same choice.
 */
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.GraphicModel.Mesh;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRCheck2DPresenter
    {
        /// <summary>
        /// Fills every scene in the dictionary with coloured mesh values and returns the legend
        /// through sceneLegend. The legend stays null whenever the method returns early: no scenes,
        /// no model, no result, or an empty set of node or point result types. The increment
        /// selects which non-linear step is read, coeff scales the displacement when deformed is
        /// set, and matrix is applied to every drawn coordinate unless it is the identity.
        /// </summary>
        public static void DrawPartValue(
            IDictionary<CI.SceneDrw2D.Scene2D, IList<MemberPart2D>> scenes,
            CheckValueNode value,
            string valueName,
            IValueConverter valueConverter,
            bool deformed,
            double coeff,
            IDRModel2D model,
            IDRDResultNonLinear result,
            Matrix matrix,
            int increment,
            bool onlyCheckedParts,
            PaletteType paletteType,
            string sceneLabel,
            out CI.SceneDrw2D.Scene2D sceneLegend)
        {
            // The out parameter must be assigned before any of the early returns below, so it is
            // set to null first.
            sceneLegend = null;
            if (scenes == null)
                return;
            // A part listed in several scenes is processed only once, because the parts of all
            // scenes are flattened and made distinct.
            var checkedSingeBucChar = scenes.SelectMany((kvp) => kvp.Value).Distinct();
            IEnumerable<MemberPart2D> parts = checkedSingeBucChar;
            // ToList fixes the filtered set, so later passes over parts enumerate the same parts
            // in the same order.
            if (onlyCheckedParts)
                parts = checkedSingeBucChar.Where(mp => mp.IsChecked).ToList();

            if (model == null || parts == null)
                return;

            if (result == null)
                return;

            var stlnstResFx = value.NodeResultTypes;
            // Both node and point result types are required; if either set is empty, nothing is
            // drawn and no legend is produced.
            if (stlnstResFx == null || stlnstResFx.Count == 0)
                return;

            List<Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>>> resTypesNodes =
                new List<Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>>>();
            // NodeResultTypes maps a name to a pair of a result type and an integer. Entries are
            // grouped by result type, with their names and integers collected per group. Only the
            // result type of each group is used further down.
            foreach (var item in stlnstResFx.Where(kvp => kvp.Value != null).GroupBy(kvp => kvp.Value.Item1))
            {
                IList<Tuple<string, int>> names = new List<Tuple<string, int>>();
                foreach (var item2 in item)
                    names.Add(Tuple.Create(item2.Key, item2.Value.Item2));
                var pair = Tuple.Create(item.Key, names);
                resTypesNodes.Add(pair);
            }

            var stlshRes = value.PointResultTypes;
            if (stlshRes == null || stlshRes.Count == 0)
                return;

            List<Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>>> resTypesNodesShells =
                new List<Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>>>();
            // Built the same way as the node groups, but from PointResultTypes and keyed by the
            // point reader's result type.
            foreach (var item in stlshRes.Where(kvp => kvp.Value != null).GroupBy(kvp => kvp.Value.Item1))
            {
                IList<Tuple<string, int>> names = new List<Tuple<string, int>>();
                foreach (var item2 in item)
                    names.Add(Tuple.Create(item2.Key, item2.Value.Item2));
                var pair = Tuple.Create(item.Key, names);
                resTypesNodesShells.Add(pair);
            }

            IDictionary<ResultNodeReader.ResultType, List<ResultNode>> nodeResults = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
            IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointResults = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
            // The last-increment dictionaries stay null unless the last computed increment lies
            // strictly below the requested one, and they are pointed at the current dictionaries
            // when the two increments are equal.
            IDictionary<ResultNodeReader.ResultType, List<ResultNode>> lastNodeResults = null;
            IDictionary<ResultPointReader.ResultType, List<ResultNode>> lastPointResults = null;
            // For each scene, the element ids whose results were read for one of that scene's
            // parts; only these triangle and quad elements are drawn in the scene.
            IDictionary<CI.SceneDrw2D.Scene2D, IList<int>> singeBucCharWithMembers = new Dictionary<CI.SceneDrw2D.Scene2D, IList<int>>();
            int lastIncrement = -1;
            // Example with non-linear increments 1 to 5. A request for 7 sets lastIncrement to 5
            // and gathers increment 5 separately. A request for 5 also sets lastIncrement to 5,
            // and increment 5 then serves as both current and last. A request for 3 leaves
            // lastIncrement at -1, so no last-increment data is passed on.
            if (value.UsesLastIncrement)
            {
                IEnumerable<int> incrs = result.GetIncrements(SubCaseType.NON_LINEAR);
                if (incrs.Any())
                {
                    int incr = incrs.Max();
                    if (incr <= increment)
                        lastIncrement = incr;
                    if (incr < increment)
                    {
                        lastNodeResults = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
                        lastPointResults = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
                    }
                }
            }

            foreach (var dkv in scenes)
                singeBucCharWithMembers.Add(dkv.Key, new List<int>());

            // Both lookups are indexed by a node or point id and yield pairs whose first item is
            // compared with part ids and whose second item is an element id.
            var nodeElementPairs = GetNodeElementPairs(result);
            var pointElementPairs = GetPointElementPairs(result);

            foreach (var part in parts)
            {
                // Only the first result type that yields data for a part registers its element
                // ids, so each element is added to a scene once per part rather than once per
                // result type.
                bool firstNodeType = true;
                bool firstPointType = true;
                foreach (var resType in resTypesNodes)
                {
                    // Results of every part are appended to one list per result type, so the
                    // position of an entry in each list depends on the order of parts and of
                    // results returned for each part.
                    var nodes = result.GetNodeResults(resType.Item1, part, increment);
                    if (nodes != null)
                    {
                        List<ResultNode> list;
                        if (!nodeResults.TryGetValue(resType.Item1, out list))
                        {
                            list = new List<ResultNode>();
                            nodeResults.Add(resType.Item1, list);
                        }
                        list.AddRange(nodes);
                    }
                    if (firstNodeType && nodes != null)
                    {
                        // Only the scenes that actually contain this part receive its element ids.
                        var partScenes = scenes.Where(kvp => kvp.Value.Contains(part));
                        foreach (var node in nodes)
                        {
                            foreach (var elementPair in nodeElementPairs[node.Id].Where(p => p.Item1 == part.Id))
                            {
                                if (elementPair != null)
                                {
                                    foreach (var sceneKvp in partScenes)
                                        singeBucCharWithMembers[sceneKvp.Key].Add(elementPair.Item2);
                                }
                            }
                        }
                        firstNodeType = false;
                    }
                    // When lastIncrement lies below the requested increment, the maximum increment
                    // was also below it, so lastNodeResults was allocated above and can be written
                    // here.
                    if (lastIncrement > -1 && lastIncrement < increment)
                    {
                        nodes = result.GetNodeResults(resType.Item1, part, lastIncrement);
                        if (nodes != null)
                        {
                            List<ResultNode> lastList;
                            if (!lastNodeResults.TryGetValue(resType.Item1, out lastList))
                            {
                                lastList = new List<ResultNode>();
                                lastNodeResults.Add(resType.Item1, lastList);
                            }
                            lastList.AddRange(nodes);
                        }
                    }
                }

                foreach (var resType in resTypesNodesShells)
                {
                    var points = result.GetPointResults(resType.Item1, part, increment);
                    if (points != null)
                    {
                        List<ResultNode> list;
                        if (!pointResults.TryGetValue(resType.Item1, out list))
                        {
                            list = new List<ResultNode>();
                            pointResults.Add(resType.Item1, list);
                        }
                        list.AddRange(points);
                        // Unlike the node loop, here the first-type registration and the
                        // last-increment read run only when the current increment returned points
                        // for this result type.
                        if (firstPointType)
                        {
                            var partScenes = scenes.Where(kvp => kvp.Value.Contains(part));
                            foreach (var point in points)
                            {
                                foreach (var elementPair in pointElementPairs[point.Id].Where(p => p.Item1 == part.Id))
                                {
                                    if (elementPair != null)
                                    {
                                        foreach (var sceneKvp in partScenes)
                                            singeBucCharWithMembers[sceneKvp.Key].Add(elementPair.Item2);
                                    }
                                }
                            }
                            firstPointType = false;
                        }
                        if (lastIncrement > -1 && lastIncrement < increment)
                        {
                            points = result.GetPointResults(resType.Item1, part, lastIncrement);
                            if (points != null)
                            {
                                List<ResultNode> lastList;
                                if (!lastPointResults.TryGetValue(resType.Item1, out lastList))
                                {
                                    lastList = new List<ResultNode>();
                                    lastPointResults.Add(resType.Item1, lastList);
                                }
                                lastList.AddRange(points);
                            }
                        }
                    }
                }
            }

            // When the requested increment is the last one, the current results double as
            // last-increment results, so GetValue receives the same data twice.
            if (lastIncrement == increment)
            {
                lastNodeResults = nodeResults;
                lastPointResults = pointResults;
            }

            // Each tuple holds the drawn value, then the two values later used as X and Y shifts
            // when the mesh is drawn deformed.
            IDictionary<int, Tuple<double, double, double>> nodeValuesByNode = new Dictionary<int, Tuple<double, double, double>>();
            IDictionary<int, Tuple<double, double, double>> nodeValuesByPoint = new Dictionary<int, Tuple<double, double, double>>();

            // The two keys name the entries of value.Values read as X and Y shifts; two particular
            // value names switch them to fixed keys.
            string mainOSStyle = ResourceStringLoader.GetString(1335);
            string mainIx2LineSideStyle = ResourceStringLoader.GetString(1346);
            if (valueName == ResourceStringLoader.GetString(1357))
            {
                mainOSStyle = "style_1";
                mainIx2LineSideStyle = "style_3";
            }
            else if (valueName == ResourceStringLoader.GetString(1382))
            {
                mainOSStyle = "style_7";
                mainIx2LineSideStyle = "style_9";
            }

            if (nodeResults.Count > 0)
            {
                // The list of the first result type drives the loop, and the same index i is used
                // in every other type's list. This relies on all lists, current and last
                // increment, being parallel in length and order.
                ResultNodeReader.ResultType mainResNodeType = nodeResults.Keys.First();
                int i = 0;
                while (i < nodeResults[mainResNodeType].Count)
                {
                    var resultNode = nodeResults[mainResNodeType][i];
                    // The owning part is the first part whose id appears among the element pairs
                    // of this result node; nodes with no matching part get no value.
                    var memberPart = parts.FirstOrDefault(mp => nodeElementPairs[resultNode.Id].Any(p => p.Item1 == mp.Id));
                    if (memberPart != null)
                    {
                        IDictionary<ResultNodeReader.ResultType, ResultNode> resFx = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
                        foreach (ResultNodeReader.ResultType rfx in nodeResults.Keys)
                            resFx[rfx] = nodeResults[rfx][i];

                        IDictionary<ResultNodeReader.ResultType, ResultNode> resFxIncr = null;
                        if (value.UsesLastIncrement && lastNodeResults != null)
                        {
                            resFxIncr = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
                            foreach (ResultNodeReader.ResultType rfx in lastNodeResults.Keys)
                                resFxIncr[rfx] = lastNodeResults[rfx][i];
                        }

                        // The value computed by GetValue is used only when no valueName is given.
                        // Otherwise the named entry of value.Values, read after GetValue has run
                        // for this node, replaces it, and a missing entry gives 0.
                        double currentValue = value.GetValue(resFx, resFxIncr, memberPart, model, result.Settings);
                        if (!string.IsNullOrEmpty(valueName))
                        {
                            if (!value.Values.TryGetValue(valueName, out currentValue))
                                currentValue = 0;
                        }

                        double currentMainValue = 0;
                        // A missing shift entry gives 0, so the node stays at its place in that
                        // direction when drawn deformed.
                        if (!value.Values.TryGetValue(mainOSStyle, out currentMainValue))
                            currentMainValue = 0;

                        double currentIx2LineSideValue = 0d;
                        if (!value.Values.TryGetValue(mainIx2LineSideStyle, out currentIx2LineSideValue))
                            currentIx2LineSideValue = 0d;

                        // A node id met more than once keeps the values of its last occurrence.
                        nodeValuesByNode[resultNode.Id] = Tuple.Create(currentValue, currentMainValue, currentIx2LineSideValue);
                    }
                    ++i;
                }
            }

            if (pointResults.Count > 0)
            {
                ResultPointReader.ResultType mainShellResultType = pointResults.Keys.First();
                int i = 0;
                while (i < pointResults[mainShellResultType].Count)
                {
                    // Same pass as for nodes, for shell points; resShellIncr stays null unless
                    // last-increment point results exist.
                    var resultPoint = pointResults[mainShellResultType][i];
                    var element1d = parts.FirstOrDefault(mp => pointElementPairs[resultPoint.Id].Any(p => p.Item1 == mp.Id));
                    if (element1d != null)
                    {
                        IDictionary<ResultPointReader.ResultType, ResultNode> resShell = new Dictionary<ResultPointReader.ResultType, ResultNode>();
                        foreach (ResultPointReader.ResultType rType in pointResults.Keys)
                            resShell[rType] = pointResults[rType][i];

                        IDictionary<ResultPointReader.ResultType, ResultNode> resShellIncr = null;
                        if (value.UsesLastIncrement && lastPointResults != null)
                        {
                            resShellIncr = new Dictionary<ResultPointReader.ResultType, ResultNode>();
                            foreach (ResultPointReader.ResultType rType in lastPointResults.Keys)
                                resShellIncr[rType] = lastPointResults[rType][i];
                        }

                        double currentValue = value.GetValue(resShell, resShellIncr, element1d, model, result.Settings);
                        if (!string.IsNullOrEmpty(valueName))
                        {
                            if (!value.Values.TryGetValue(valueName, out currentValue))
                                currentValue = 0;
                        }

                        double currentMainValue = 0;
                        if (!value.Values.TryGetValue(mainOSStyle, out currentMainValue))
                            currentMainValue = 0;

                        double currentOffsetSideValue = 0;
                        if (!value.Values.TryGetValue(mainIx2LineSideStyle, out currentOffsetSideValue))
                            currentOffsetSideValue = 0;

                        // Kept apart from the node values because poly element corners are looked
                        // up by point id, while their centre node is looked up by node id.
                        nodeValuesByPoint[resultPoint.Id] = Tuple.Create(currentValue, currentMainValue, currentOffsetSideValue);
                    }

                    ++i;
                }
            }

            // For each scene, a map from element id to its nodal values and the list of elements
            // to draw, both filled in the pass below.
            var nodeValuesDict = new List<Tuple<CI.SceneDrw2D.Scene2D, Dictionary<int, ElementValuesBase>>>();
            var sceneElements = new Dictionary<CI.SceneDrw2D.Scene2D, IList<IAnalysisElemBase>>();
            foreach (var kvp in singeBucCharWithMembers)
            {
                nodeValuesDict.Add(Tuple.Create(kvp.Key, new Dictionary<int, ElementValuesBase>()));
                sceneElements.Add(kvp.Key, new List<IAnalysisElemBase>());
            }

            // min and max cover every value placed on any element of any part, across all scenes,
            // and set the contour range and the deformation scale. If no element is filled, they
            // stay at positive and negative infinity.
            double max = double.NegativeInfinity, min = double.PositiveInfinity;

            foreach (var memberPart in parts)
            {
                IList<IFemElement2D> femElements;
                if (result.FeModel.Elements.TryGetValue(memberPart.Id, out femElements))
                {
                    foreach (var femElement in femElements)
                    {
                        var nodeValue = new ElementValues();
                        // Each corner node of an element must have been evaluated above; a node
                        // missing from nodeValuesByNode makes the dictionary indexer throw
                        // KeyNotFoundException.
                        nodeValue.SetValue(0, new NodeValue(femElement.Node1, nodeValuesByNode[femElement.Node1].Item1));
                        min = Math.Min(min, nodeValue.GetValue(0).Value);
                        max = Math.Max(max, nodeValue.GetValue(0).Value);

                        nodeValue.SetValue(1, new NodeValue(femElement.Node2, nodeValuesByNode[femElement.Node2].Item1));
                        min = Math.Min(min, nodeValue.GetValue(1).Value);
                        max = Math.Max(max, nodeValue.GetValue(1).Value);

                        nodeValue.SetValue(2, new NodeValue(femElement.Node3, nodeValuesByNode[femElement.Node3].Item1));
                        min = Math.Min(min, nodeValue.GetValue(2).Value);
                        max = Math.Max(max, nodeValue.GetValue(2).Value);

                        // Triangles carry three nodal values and quads a fourth at index 3.
                        if (femElement.IsQuad)
                        {
                            nodeValue.SetValue(3, new NodeValue(femElement.Node4, nodeValuesByNode[femElement.Node4].Item1));
                            min = Math.Min(min, nodeValue.GetValue(3).Value);
                            max = Math.Max(max, nodeValue.GetValue(3).Value);
                        }

                        foreach (var sceneValues in nodeValuesDict)
                        {
                            // A triangle or quad element is given to a scene only if its id was
                            // registered for that scene while reading results.
                            if (singeBucCharWithMembers[sceneValues.Item1].Contains(femElement.Id))
                            {
                                sceneValues.Item2[femElement.Id] = nodeValue;
                                sceneElements[sceneValues.Item1].Add(femElement);
                            }
                        }
                    }
                }

                IList<IFemElement2DPoly> femElementsShells;
                if (result.FeModel.PolyElements.TryGetValue(memberPart.Id, out femElementsShells))
                {
                    foreach (var femElement in femElementsShells)
                    {
                        // Poly elements take one value per corner from the point values plus a
                        // centre value from the node values.
                        var polyValues = new ElementPolyValues(femElement.Nodes.Count);
                        polyValues.CenterValue = new NodeValue(femElement.CenterNode, nodeValuesByNode[femElement.CenterNode].Item1);
                        min = Math.Min(min, polyValues.CenterValue.Value);
                        max = Math.Max(max, polyValues.CenterValue.Value);

                        int j = 0;
                        while (j < femElement.Nodes.Count)
                        {
                            polyValues.SetValue(j, new PointValue(femElement.Nodes[j], nodeValuesByPoint[femElement.Nodes[j]].Item1));
                            min = Math.Min(min, polyValues.GetValue(j).Value);
                            max = Math.Max(max, polyValues.GetValue(j).Value);
                            j++;
                        }

                        foreach (var sceneValues in nodeValuesDict)
                        {
                            // The poly element's values are placed in each scene's map and list.
                            sceneValues.Item2[femElement.Id] = polyValues;
                            sceneElements[sceneValues.Item1].Add(femElement);
                        }
                    }
                }
            }

            // The deformation scale is set so that the largest absolute value shifts a point by
            // one twentieth of the larger side of the model's bounding box, times coeff. Example:
            // a 40 by 10 model gives size 2; with values between -0.5 and 0.3 the largest absolute
            // value is 0.5, so coeff becomes 4 times its input value.
            if (deformed)
            {
                Rect2D bounds = default(Rect2D);
                bool first = true;
                foreach (var point in result.FeModel.Points)
                {
                    if (first)
                    {
                        // The first point seeds the box and each further point widens it.
                        bounds = new Rect2D(new System.Windows.Point(point.X, point.Y), new System.Windows.Point(point.X, point.Y));
                        first = false;
                    }
                    else
                    {
                        bounds.Union(new System.Windows.Point(point.X, point.Y));
                    }
                }
                double size = Math.Max(bounds.Width, bounds.Height);
                size /= 20d;
                double maxAbsValue = Math.Max(Math.Abs(min), Math.Abs(max));
                // A maximum of almost zero leaves coeff as passed, since dividing by it would blow
                // up the scale.
                if (Math.Abs(maxAbsValue) > 1e-09)
                    coeff = size / maxAbsValue * coeff;
            }

            bool transform = !matrix.IsIdentity;
            IDictionary<int, IPoint3D> coordinates = null;
            // When deformed, only points that have node values get coordinates, each shifted by
            // the two shift values times coeff and then transformed. Points without values are
            // left out of the map.
            if (deformed)
            {
                coordinates = new Dictionary<int, IPoint3D>();
                foreach (var point in result.FeModel.Points)
                {
                    int pointId = (point as IModelItem).Id;
                    if (nodeValuesByNode.ContainsKey(pointId))
                    {
                        var values = nodeValuesByNode[pointId];
                        if (values != null)
                        {
                            var p = new System.Windows.Point(point.X + values.Item2 * coeff, point.Y + values.Item3 * coeff);
                            if (transform)
                                p = matrix.Transform(p);
                            coordinates[pointId] = new Point3D(p.X, p.Y, 0d);
                        }
                    }
                }
            }
            else if (matrix.IsIdentity)
            {
                // With no deformation and an identity matrix, the model's own point map is used
                // without copying.
                coordinates = result.FeModel.PointMap;
            }
            else
            {
                // Otherwise every point is transformed by the matrix into a new map keyed by the
                // point's model id.
                coordinates = result.FeModel.Points.ToDictionary(
                    p => (p as IModelItem).Id,
                    p =>
                    {
                        var tp = matrix.Transform(new System.Windows.Point(p.X, p.Y));
                        return (IPoint3D)new Point3D(tp.X, tp.Y, 0d);
                    });
            }

            IDictionary<int, IPoint3D> coordinatesShells = null;
            if (deformed)
            {
                coordinatesShells = new Dictionary<int, IPoint3D>();
                // Shell vertices are shifted by their point values. They are also added to the
                // node coordinate map when no node of that id is present, so elements drawn from
                // either map can find them.
                foreach (var vertex in result.FeModel.Vertices)
                {
                    if (nodeValuesByPoint.ContainsKey(vertex.Id))
                    {
                        var values = nodeValuesByPoint[vertex.Id];
                        if (values != null)
                        {
                            var p = new System.Windows.Point(vertex.X + values.Item2 * coeff, vertex.Y + values.Item3 * coeff);
                            if (transform)
                                p = matrix.Transform(p);
                            if (!coordinates.ContainsKey(vertex.Id))
                                coordinates[vertex.Id] = new Point3D(p.X, p.Y, 0d);
                            coordinatesShells[vertex.Id] = new Point3D(p.X, p.Y, 0d);
                        }
                    }
                }
            }
            else if (matrix.IsIdentity)
            {
                coordinates = result.FeModel.PointMap;
                // Vertices are used as their own coordinates, keyed by vertex id.
                coordinatesShells = result.FeModel.Vertices.ToDictionary(v => v.Id, v => (IPoint3D)v);
            }
            else
            {
                coordinatesShells = result.FeModel.Vertices.ToDictionary(
                    v => v.Id,
                    v =>
                    {
                        var tp = matrix.Transform(new System.Windows.Point(v.X, v.Y));
                        return (IPoint3D)new Point3D(tp.X, tp.Y, 0d);
                    });
            }

            foreach (var sceneValues in nodeValuesDict)
            {
                // A CheckValueConverter draws the values without a range; any other converter
                // draws contours between the min and max found above.
                if (valueConverter is CheckValueConverter)
                {
                    DrawScalarValues(sceneValues.Item1, coordinates, coordinatesShells,
                        sceneElements[sceneValues.Item1], sceneValues.Item2, 1d);
                }
                else
                {
                    DrawScalarValuesContours(sceneValues.Item1, coordinates, coordinatesShells,
                        sceneElements[sceneValues.Item1], sceneValues.Item2, min, max, 1d);
                }
            }

            // The check legend takes no range. The label text fills a resource format string with
            // the converter's output for the value 1.
            if (valueConverter is CheckValueConverter)
            {
                sceneLegend = CheckLegend.Create(sceneLabel,
                    string.Format(ResourceStringLoader.GetString(1178), valueConverter.Convert(1d, typeof(string), ResourceStringLoader.GetString(217), null)), LegendPalette);
                return;
            }

            // The range legend uses the same min and max as the contours, the given converter and
            // the same label text.
            sceneLegend = LegendCreater.Create(min, max,
                valueConverter, sceneLabel,
                string.Format(ResourceStringLoader.GetString(1178), valueConverter.Convert(1d, typeof(string), ResourceStringLoader.GetString(217), null)), LegendPalette, 18);
        }
    }
}
