/*
 * Builds 1D result lists for the FEM elements that carry one 2D reinforcement, reading values from
 * the analysis results held by this DRDResult. For each element that has a parent 2D layer and a
 * net reinforcement, it collects the bush or 1D elements on the layer's nodes and reads their
 * results. It then interpolates the two nearest of them, by distance, to the element's begin and
 * end nodes, giving stresses or strains at positions 0 and 1. If no net reinforcement is found for
 * any element, a fallback maps the elements to bond or plate elements and copies node values
 * through facesPairs instead. The method relies on analysisModel, ResultReader1D, ResultNodeReader
 * and the caller's resultReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.WsBaseCore;
using static GALVENO.Extension;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Returns null when the model or reader is absent or the reinforcement has no 1D elements,
        /// otherwise a list that may be empty. selectedIndex of -1 keeps every result case; any
        /// other value keeps only the entry whose MaterialId equals it. facesPairs is used only in
        /// the fallback path.
        /// </summary>
        private IEnumerable<ResultElement1D> CollectElementResults(IReinforcement2D reinforcement, ResultElement2DReader resultReader,
            ResultElement1DReader.ResultType resultType, IList<Tuple<int, int>> facesPairs, int selectedIndex)
        {
            if (this.analysisModel == null || resultReader == null)
            {
                return null;
            }

            // The 1D elements of this reinforcement are looked up by its Id; both the main loop
            // and the fallback iterate this list.
            IList<IFemElement1D> all;
            if (
                !this.analysisModel.Elements1DByReinforcement.TryGetValue(reinforcement.Id, out all))
            {
                return null;
            }


            // Shared by both paths and returned at the end; every produced ResultElement1D is
            // appended here.
            IList<ResultElement1D> resultsElements = new List<ResultElement1D>();
            // Declared outside the loop so its value survives to the fallback check after the
            // loop.
            INetReinforcement netReinforcement = null;
            foreach (IFemElement1D femElement1D in all)
            {
                IFemElement2D layer;
                if (!this.analysisModel.ParentElements2D.TryGetValue(femElement1D.Id, out layer))
                {
                    continue;
                }

                // The net reinforcement is looked up on elements that have a parent 2D layer until
                // one is found, and reused for all later elements and for the fallback check at the
                // end.
                if (netReinforcement == null)
                {
                    if (this.analysisModel.NetReinforcements.TryGetValue(reinforcement.NetReinforcementId, out netReinforcement))
                    {
                        if (!netReinforcement.ReinforcementIds.Contains(reinforcement.Id))
                        {
                            // If the net reinforcement found does not list this reinforcement, the
                            // by-layer map is tried with the same id. A failed TryGetValue sets
                            // the out value to null, so the check below skips the element.
                            this.analysisModel.NetReinforcementsByLayer.TryGetValue(reinforcement.NetReinforcementId,
                                out netReinforcement);
                        }
                    }
                }

                if (netReinforcement == null)
                {
                    continue;
                }

                var barsBush = new List<IAnalysisElemBase>();
                double concreteWidth;
                // A layer with no recorded volume width is treated as width 1.
                if (!netReinforcement.VolumeWidths.TryGetValue(layer.Id, out concreteWidth))
                {
                    concreteWidth = 1;
                }

                // The layer's area times width is split evenly over its nodes: 4 for a quadratic
                // element, 3 otherwise. Example: area 6, width 0.2, not quadratic gives 6 * 0.2 /
                // 3 = 0.4.
                double layerConcreteArea = layer.Area * concreteWidth/ (layer.IsQuadratic ? 4D : 3D);
                // For each layer node, a bush element whose Id equals the node id is preferred.
                // Failing that, the first 1D element that contains the node is used. Each lookup
                // scans the whole model list.
                foreach (var b in layer.Nodes)
                {
                    var cb = this.analysisModel.BushElements.FirstOrDefault(
                            cr => cr.Id == b);
                    if (cb != null)
                    {
                        barsBush.Add(cb);
                    }
                    else
                    {
                        IFemElement1D fe = this.analysisModel.Elements1D.FirstOrDefault(
                            f => f.Nodes.Contains(b));
                        if (fe != null)
                        {
                            barsBush.Add(fe);
                        }
                    }
                }
                // Begin and end node coordinates are the reference points for the distance ranking
                // used in both result branches.
                IPoint3D position = this.analysisModel.Nodes[femElement1D.BeginNodeId];
                IPoint3D position2 = this.analysisModel.Nodes[femElement1D.EndNodeId];
                // Each entry pairs a bar's material id with its distance to the begin node (first
                // list) or the end node (second list).
                IList<Tuple<int, double>> firstBarsInLayer = new List<Tuple<int, double>>();
                IList<Tuple<int, double>> secondBarsInLayer = new List<Tuple<int, double>>();

                if (resultType == ResultElement1DReader.ResultType.Stresses)
                {
                    var dictElements = new Dictionary<int, IList<ResultElement1D>>();
                    foreach (IAnalysisElemBase item in barsBush)
                    {
                        IList<ResultElement1D> resultBars = null;
                        int materialBars = 0;

                        // Only the CBush branch reads results. An item that matches only the
                        // bush-element interface leaves resultBars null and is skipped by the
                        // check below.
                        var burShElement = item as IConcreteReinforcementBushElement;
                        if (burShElement != null)
                        {
                            materialBars = burShElement.MaterialId;
                        }
                        else
                        {
                            var cBush = item as CBush;
                            if (cBush != null)
                            {
                                materialBars = cBush.MaterialId;
                                resultBars = this.ResultReader1D.ReadFemElementResults((IFemElement1D)cBush);
                            }
                        }
                        // The ContainsKey check keeps the first bar for each material id, so the
                        // later Dictionary.Add cannot meet a repeated key.
                        if (resultBars == null || dictElements.ContainsKey(materialBars))
                        {
                            continue;
                        }
                        IList<ResultElement1D> results = new List<ResultElement1D>();
                        // A selectedIndex of -1 keeps all result cases. Otherwise a single entry
                        // is kept, and the bar is skipped when no case matches.
                        if (selectedIndex == -1)
                        {
                            results = resultBars;
                        }
                        else
                        {
                            var selectedResult = resultBars.FirstOrDefault(x => x.MaterialId == selectedIndex);
                            if (selectedResult == null)
                            {
                                continue;
                            }
                            results.Add(selectedResult);
                        }

                        // The plates that share this bar are found by its material id; a bar with
                        // no entry is left out of the interpolation.
                        IList<int> surfacesPlates;
                        if (!netReinforcement.SurfacesByNode.TryGetValue(materialBars, out surfacesPlates))
                        {
                            continue;
                        }

                        // The plate shares are summed using the same area * width / node-count
                        // rule as the layer, with width defaulting to 1.
                        double surfacesPlatesArea = 0;


                        foreach (var plate in surfacesPlates)
                        {
                            double concreteWidthPLate;
                            if (!netReinforcement.VolumeWidths.TryGetValue(plate, out concreteWidthPLate))
                            {
                                concreteWidthPLate = 1;
                            }

                            surfacesPlatesArea += netReinforcement.Elements2D[plate].Area * concreteWidthPLate/ (netReinforcement.Elements2D[plate].IsQuadratic ? 4D : 3D);
                        }

                        // This is the ratio of the layer's nodal share to the bar's total plate
                        // share. Example: layer 0.4 and plates summing to 1.6 give 0.25. An empty
                        // plate list leaves the sum at 0, and the double division then yields
                        // infinity or NaN.
                        double factorLayer = layerConcreteArea / surfacesPlatesArea;
                        for (int i = 0; i < results.Count; i++)
                        {
                            for (int fr = 0; fr < results[i].Positions.Count; fr++)
                            {
                                // The first six values of every position are scaled in place, so
                                // each position must hold at least six values.
                                for (int cistate = 0; cistate < 6; cistate++)
                                {
                                    float stress = results[i].Positions[fr][cistate] * (float)factorLayer;
                                    results[i].Positions[fr].SetValue(cistate, stress);
                                }
                            }
                        }
                        // A Dictionary key must be unique, so items with an already collected
                        // material id are skipped above.
                        dictElements.Add(materialBars, results);
                        // The bar's material id is also used as the key into analysisModel.Nodes
                        // to get its location.
                        double distance = GeomOperation.Distance(position, this.analysisModel.Nodes[materialBars]);
                        firstBarsInLayer.Add(Tuple.Create(materialBars, distance));

                        distance = GeomOperation.Distance(position2, this.analysisModel.Nodes[materialBars]);
                        secondBarsInLayer.Add(Tuple.Create(materialBars, distance));
                    }
                    // Both lists are reordered by BubbleSort on the distance key before entries 0
                    // and 1 are read as the bar pair.
                    BubbleSort(firstBarsInLayer, x => x.Item2);
                    BubbleSort(secondBarsInLayer, x => x.Item2);

                    // Interpolation needs two distinct bars, so results are produced only when
                    // more than one material id was collected. The result cases come from the
                    // first collected bar's list.
                    if (dictElements.Count > 1)
                    {
                        var dd = dictElements.First();
                        foreach (var kvp in dd.Value.ToList())
                        {
                            // Each output holds position 0 for the begin node and position 1 for
                            // the end node, filled from the begin-ranked and end-ranked bars
                            // respectively.
                            var result = new ResultElement1D(femElement1D, kvp.ResultCase);
                            ResultElement1DPosition rep1 = new ResultElement1DPosition(0, 0);
                            ResultElement1DPosition rep2 = new ResultElement1DPosition(1, 1);

                            // Value index 1 of position 0 is read from each of the two ranked
                            // bars. First throws InvalidOperationException if either bar has no
                            // result for this case.
                            int m1 = firstBarsInLayer.ElementAt(0).Item1;
                            int m2 = firstBarsInLayer.ElementAt(1).Item1;
                            float stressElement = dictElements[m1].First(f => f.ResultCase == kvp.ResultCase).Positions[0][
                                            1];
                            float stressfirstElement = dictElements[m2].First(f => f.ResultCase == kvp.ResultCase).Positions[0][
                                1];
                            // Linear interpolation by the first bar's share of the summed
                            // distances: s1 + d1 / (d1 + d2) * (s2 - s1). Example: s1 = 10, s2 =
                            // 20, d1 = 1, d2 = 3 gives 10 + 0.25 * 10 = 12.5. Despite its name,
                            // the variable holds a stress.
                            var distance = stressElement + firstBarsInLayer.ElementAt(0).Item2 / (firstBarsInLayer.ElementAt(0).Item2
                                            + firstBarsInLayer.ElementAt(1).Item2) * (stressfirstElement - stressElement);
                            // The interpolated value is divided by both the net reinforcement area
                            // and the layer's nodal area before it is stored at value index 0.
                            rep1.SetValue(0, (float)distance / (float)netReinforcement.Area / (float)layerConcreteArea);

                            // The end-node position repeats the same steps using the list ranked
                            // by distance to the end node.
                            m1 = secondBarsInLayer.ElementAt(0).Item1;
                            m2 = secondBarsInLayer.ElementAt(1).Item1;
                            stressElement = dictElements[m1].First(f => f.ResultCase == kvp.ResultCase).Positions[0][1];
                            stressfirstElement = dictElements[m2].First(f => f.ResultCase == kvp.ResultCase).Positions[0][1];

                            distance = stressElement + secondBarsInLayer.ElementAt(0).Item2 / (secondBarsInLayer.ElementAt(0).Item2
                                            + secondBarsInLayer.ElementAt(1).Item2) * (stressfirstElement - stressElement);
                            rep2.SetValue(0, (float)distance / (float)netReinforcement.Area / (float)layerConcreteArea);

                            result.Positions.Add(rep1);
                            result.Positions.Add(rep2);
                            resultsElements.Add(result);
                        }
                    }
                }
                else if (resultType == ResultElement1DReader.ResultType.Strains)
                {
                    // For each bar, this maps its material id to pairs of (node result at
                    // materialBars, node result at extremeMaterial) matched by list index.
                    var dictResults = new Dictionary<int, IList<Tuple<ResultNode, ResultNode>>>();
                    foreach (IAnalysisElemBase item in barsBush)
                    {
                        IList<ResultNode> nodesBars = null;
                        IList<ResultNode> nodesBarsExtreme = null;
                        int materialBars = 0;
                        int extremeMaterial = 0;

                        // Unlike the stress branch, both element kinds supply materialBars here.
                        // Only CBush supplies extremeMaterial, which otherwise stays 0 and is read
                        // as node 0.
                        var burShElement = item as IConcreteReinforcementBushElement;
                        if (burShElement != null)
                        {
                            materialBars = burShElement.MaterialId;
                        }
                        else
                        {
                            var cBush = item as CBush;
                            if (cBush != null)
                            {
                                materialBars = cBush.MaterialId;
                                extremeMaterial = cBush.ExtremeMaterialId;
                            }
                        }

                        nodesBars = this.ResultNodeReader.ReadNodeResults(materialBars);
                        nodesBarsExtreme = this.ResultNodeReader.ReadNodeResults(extremeMaterial);

                        IList<ResultNode> resultNodes = new List<ResultNode>();
                        IList<ResultNode> resultNodesExtreme = new List<ResultNode>();
                        if (selectedIndex == -1)
                        {
                            resultNodes = nodesBars;
                            resultNodesExtreme = nodesBarsExtreme;
                        }
                        else
                        {
                            // With a selected index, each list holds one entry, which is null when
                            // no result has that MaterialId.
                            resultNodes.Add(nodesBars.FirstOrDefault(x => x.MaterialId == selectedIndex));
                            resultNodesExtreme.Add(nodesBarsExtreme.FirstOrDefault(x => x.MaterialId == selectedIndex));
                        }

                        // Pairs are formed by index, so the extreme list needs at least as many
                        // entries as the main list or the indexer throws.
                        IList<Tuple<ResultNode, ResultNode>> nodePairs = new List<Tuple<ResultNode, ResultNode>>();
                        for (int i = 0; i < resultNodes.Count; i++)
                        {
                            nodePairs.Add(Tuple.Create(resultNodes[i], resultNodesExtreme[i]));
                        }

                        // There is no duplicate check here, so two bars with the same material id
                        // make Dictionary.Add throw ArgumentException.
                        dictResults.Add(materialBars, nodePairs);



                        double distance = GeomOperation.Distance(position, this.analysisModel.Nodes[materialBars]);
                        firstBarsInLayer.Add(Tuple.Create(materialBars, distance));
                        distance = GeomOperation.Distance(position2, this.analysisModel.Nodes[materialBars]);
                        secondBarsInLayer.Add(Tuple.Create(materialBars, distance));
                    }

                    BubbleSort(firstBarsInLayer, x => x.Item2);
                    BubbleSort(secondBarsInLayer, x => x.Item2);

                    // Vector is a struct, so Normalize changes only this local copy of the
                    // direction.
                    Vector createAxis = netReinforcement.Direction;
                    createAxis.Normalize();

                    // Result cases are taken from the first collected bar's pairs. The
                    // interpolation below reads entries 0 and 1 of the ranked lists.
                    if (dictResults.Count > 0)
                    {
                        var dd = dictResults.First();
                        foreach (var kvp in dd.Value.ToList())
                        {
                            var result = new ResultElement1D(femElement1D, kvp.Item1.ResultCase);
                            ResultElement1DPosition rep1 = new ResultElement1DPosition(0, 0);
                            ResultElement1DPosition rep2 = new ResultElement1DPosition(1, 1);

                            int m1 = firstBarsInLayer.ElementAt(0).Item1;
                            int m2 = firstBarsInLayer.ElementAt(1).Item1;
                            // For each of the two ranked bars, the main-node and extreme-node
                            // results are fetched for the current case, matching on Item1 and
                            // Item2 separately.
                            var nodeOrigin1 = dictResults[m1].First(f => f.Item1.ResultCase == kvp.Item1.ResultCase).Item1;
                            var nodeOrigin2 = dictResults[m1].First(f => f.Item2.ResultCase == kvp.Item2.ResultCase).Item2;
                            var nodeFirstOrigin1 = dictResults[m2].First(f => f.Item1.ResultCase == kvp.Item1.ResultCase).Item1;
                            var nodeFirstOrigin2 = dictResults[m2].First(f => f.Item2.ResultCase == kvp.Item2.ResultCase).Item2;

                            float originX1 = nodeOrigin1[0];
                            float originY1 = nodeOrigin1[1];
                            float originX2 = nodeOrigin2[0];
                            float originY2 = nodeOrigin2[1];
                            float originFirstX1 = nodeFirstOrigin1[0];
                            float originFirstY1 = nodeFirstOrigin1[1];
                            float originFirstX2 = nodeFirstOrigin2[0];
                            float originFirstY2 = nodeFirstOrigin2[1];
                            // This is the same interpolation weight as the stress branch, d1 / (d1
                            // + d2), here applied to the x and y (indices 0 and 1) of both node
                            // results.
                            double distance = firstBarsInLayer.ElementAt(0).Item2 / (firstBarsInLayer.ElementAt(0).Item2
                                               + firstBarsInLayer.ElementAt(1).Item2);
                            // Example with weight 0.25: main x values 0 and 4 give 0 + 0.25 * 4 =
                            // 1.
                            double x = originX1 + distance * (originFirstX1 - originX1);
                            double y = originY1 + distance * (originFirstY1 - originY1);
                            double x2 = originX2 + distance * (originFirstX2 - originX2);
                            double y2 = originY2 + distance * (originFirstY2 - originY2);
                            var firstPoint = new Vector(x, y);
                            var secondPoint = new Vector(x2, y2);

                            // Vector * Vector is the dot product, so this is the absolute
                            // difference of the two interpolated points projected on the
                            // reinforcement direction. Example: axis (1,0), points (1,2) and
                            // (0.4,5) give |1 - 0.4| = 0.6.
                            double distancePosition = Math.Abs(firstPoint * createAxis
                                            - secondPoint * createAxis);
                            rep1.SetValue(0, (float)distancePosition);

                            // The end-node value repeats the projection with the bars ranked by
                            // distance to the end node and is stored in position 1.
                            m1 = secondBarsInLayer.ElementAt(0).Item1;
                            m2 = secondBarsInLayer.ElementAt(1).Item1;
                            nodeOrigin1 = dictResults[m1].First(f => f.Item1.ResultCase == kvp.Item1.ResultCase).Item1;
                            nodeOrigin2 = dictResults[m1].First(f => f.Item2.ResultCase == kvp.Item2.ResultCase).Item2;
                            nodeFirstOrigin1 = dictResults[m2].First(f => f.Item1.ResultCase == kvp.Item1.ResultCase).Item1;
                            nodeFirstOrigin2 = dictResults[m2].First(f => f.Item2.ResultCase == kvp.Item2.ResultCase).Item2;

                            originX1 = nodeOrigin1[0];
                            originY1 = nodeOrigin1[1];
                            originX2 = nodeOrigin2[0];
                            originY2 = nodeOrigin2[1];
                            originFirstX1 = nodeFirstOrigin1[0];
                            originFirstY1 = nodeFirstOrigin1[1];
                            originFirstX2 = nodeFirstOrigin2[0];
                            originFirstY2 = nodeFirstOrigin2[1];

                            distance = secondBarsInLayer.ElementAt(0).Item2 / (secondBarsInLayer.ElementAt(0).Item2
                                                   + secondBarsInLayer.ElementAt(1).Item2);
                            x = originX1 + distance * (originFirstX1 - originX1);
                            y = originY1 + distance * (originFirstY1 - originY1);
                            x2 = originX2 + distance * (originFirstX2 - originX2);
                            y2 = originY2 + distance * (originFirstY2 - originY2);
                            firstPoint = new Vector(x, y);
                            secondPoint = new Vector(x2, y2);

                            distancePosition = Math.Abs(firstPoint * createAxis
                                            - secondPoint * createAxis);
                            rep2.SetValue(0, (float)distancePosition);
                            result.Positions.Add(rep1);
                            result.Positions.Add(rep2);
                            resultsElements.Add(result);
                        }
                    }
                }
            }

            // The fallback runs only when no element yielded a net reinforcement: either none had
            // a parent 2D layer, or no lookup succeeded.
            if (netReinforcement == null)
            {
                IList<IConcreteReinforcementBondElement> barBushes = new List<IConcreteReinforcementBondElement>();
                IList<IFemElement2D> platesReinforcement = new List<IFemElement2D>();
                var dictBarBond = new Dictionary<int, int>();
                // Each element's bond id is resolved first against bond elements, then against 2D
                // elements with the same Id. dictBarBond maps that id back to the element id, and
                // Add throws if two elements share a bond id.
                foreach (IFemElement1D s in all)
                {
                    int bondId;
                    if (this.analysisModel.BondIds.TryGetValue(s.Id, out bondId))
                    {
                        var bNodes = this.analysisModel.BondElements.FirstOrDefault(r => r.Id == bondId);
                        if (bNodes != null)
                        {
                            barBushes.Add(bNodes);
                            dictBarBond.Add(bondId, s.Id);
                        }
                        else
                        {
                            var plateElement2D = this.analysisModel.Elements2D.FirstOrDefault(
                                l => l.Id == bondId);
                            if (plateElement2D != null)
                            {
                                platesReinforcement.Add(plateElement2D);
                                dictBarBond.Add(bondId, s.Id);
                            }
                        }
                    }
                }

                // Bond results are read per bond element and filtered by selectedIndex the same
                // way as in the main branches.
                foreach (IConcreteReinforcementBondElement bondBar in barBushes)
                {
                    IList<ResultBondElement2D> firs1 = resultReader.ReadBondResults(bondBar);
                    IList<ResultBondElement2D> results2 = new List<ResultBondElement2D>();
                    if (selectedIndex == -1)
                    {
                        results2 = firs1;
                    }
                    else
                    {
                        // With a selected index, this adds FirstOrDefault, which is null when no
                        // entry has that MaterialId.
                        results2.Add(firs1.FirstOrDefault(x => x.MaterialId == selectedIndex));
                    }
                    foreach (ResultBondElement2D ss in results2)
                    {
                        // A failed lookup leaves elementId at 0, so the search below then finds
                        // only an element whose Id is 0.
                        int elementId;
                        dictBarBond.TryGetValue(ss.BondElementMaterial.Id, out elementId);
                        IFemElement1D element1D = all.FirstOrDefault(e => e.Id == elementId);
                        // A result is used only when its nodes include both the element's begin
                        // and end node, since both ends are read below.
                        if (element1D == null || !ss.Nodes.Any(nd => nd.NodeId == element1D.BeginNodeId) || !ss.Nodes.Any(nd => nd.NodeId == element1D.EndNodeId))
                        {
                            continue;
                        }
                        var newResult = new ResultElement1D(element1D, ss.ResultCase);
                        ResultElement1DPosition rep1 = null;
                        // Only Strains and Stresses create a position; for any other result type
                        // rep1 stays null.
                        if (resultType == ResultElement1DReader.ResultType.Strains)
                        {
                            rep1 = new ResultElement1DPosition(0, 0);
                        }
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        {
                            rep1 = new ResultElement1DPosition(0, 0);
                        }
                        var elem = ss.Nodes.FirstOrDefault(nd => nd.NodeId == element1D.BeginNodeId);
                        // Each pair copies value Item2 of the begin-node result into slot Item1 of
                        // position 0. Example: pair (0, 3) writes node value 3 into slot 0.
                        foreach (var point in facesPairs)
                        {
                            rep1.SetValue(point.Item1, elem[point.Item2]);
                        }
                        newResult.Positions.Add(rep1);

                        // The end node is handled the same way into position 1.
                        ResultElement1DPosition rep2 = null;
                        if (resultType == ResultElement1DReader.ResultType.Strains)
                        {
                            rep2 = new ResultElement1DPosition(1, 1);
                        }
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        {
                            rep2 = new ResultElement1DPosition(1, 1);
                        }
                        elem = ss.Nodes.FirstOrDefault(nd => nd.NodeId == element1D.EndNodeId);
                        foreach (var point in facesPairs)
                        {
                            rep2.SetValue(point.Item1, elem[point.Item2]);
                        }
                        newResult.Positions.Add(rep2);

                        resultsElements.Add(newResult);
                    }
                }

                // Plate results follow the same mapping as bond results, keyed by the result's
                // ElementMaterial id instead of BondElementMaterial.
                foreach (IFemElement2D platesReinf in platesReinforcement)
                {
                    IList<ResultElement2D> results1 = resultReader.ReadElementResults(platesReinf);
                    IList<ResultElement2D> results2 = new List<ResultElement2D>();
                    if (selectedIndex == -1)
                    {
                        results2 = results1;
                    }
                    else
                    {
                        results2.Add(results1.FirstOrDefault(x => x.MaterialId == selectedIndex));
                    }

                    foreach (ResultElement2D ss in results2)
                    {
                        int elementId;
                        dictBarBond.TryGetValue(ss.ElementMaterial.Id, out elementId);
                        IFemElement1D element1D = all.FirstOrDefault(e => e.Id == elementId);
                        if (element1D == null || !ss.Nodes.Any(nd => nd.NodeId == element1D.BeginNodeId) || !ss.Nodes.Any(nd => nd.NodeId == element1D.EndNodeId))
                        {
                            continue;
                        }
                        var a1 = new ResultElement1D(element1D, ss.ResultCase);
                        ResultElement1DPosition rep1 = null;
                        ResultElement1DPosition rep2 = null;
                        // Both result types build the same positions, 0 for the begin node and 1
                        // for the end node.
                        if (resultType == ResultElement1DReader.ResultType.Strains)
                        {
                            rep2 = new ResultElement1DPosition(1, 1);
                            rep1 = new ResultElement1DPosition(0, 0);
                        }
                        else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        {
                            rep2 = new ResultElement1DPosition(1, 1);
                            rep1 = new ResultElement1DPosition(0, 0);
                        }
                        var elem = ss.Nodes.FirstOrDefault(nd => nd.NodeId == element1D.BeginNodeId);
                        foreach (var point in facesPairs)
                        {
                            rep1.SetValue(point.Item1, elem[point.Item2]);
                        }
                        a1.Positions.Add(rep1);
                        elem = ss.Nodes.FirstOrDefault(nd => nd.NodeId == element1D.EndNodeId);
                        foreach (var point in facesPairs)
                        {
                            rep2.SetValue(point.Item1, elem[point.Item2]);
                        }
                        a1.Positions.Add(rep2);
                        resultsElements.Add(a1);
                    }
                }
            }

            // Holds every result built by the net-reinforcement path or by the fallback, and is
            // empty when none qualified.
            return resultsElements;
        }
    }
}
