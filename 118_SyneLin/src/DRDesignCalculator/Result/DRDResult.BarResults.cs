/*
 * Builds one-dimensional results at the two ends of a bar, first looking the bar up among the
 * model's 1D elements and then among its bushes. When the bar has a 2D reinforcement and a net
 * reinforcement is found, stress or strain values at the section's two end nodes are interpolated
 * from the two reinforcement bars nearest to each end. Stress values are first scaled by the bar's
 * share of its group. When no net reinforcement is found, values are instead copied from bond or
 * 2D element results at the element's begin and end nodes. The cdgId argument picks one result by
 * Id, or all of them when it is -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using GALVENO;
    using CI.Geometry3D;
    using SyneLin.DRDesign;
    using System.Windows;

    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Returns null when the model or the reader is missing, or when no element or bush has the
        /// given Mark. Otherwise it returns a list, which may be empty. Each entry holds positions
        /// at 0 and 1, which stand for the section element's begin and end nodes.
        /// foundationReinforcementOrder is used only on the bond path.
        /// </summary>
        private IEnumerable<ResultElement1D> ExtractResults(int barId, ResultElement2DReader frr, ResultElement1DReader.ResultType res, IList<Tuple<int, int>> foundationReinforcementOrder, int cdgId)
        {
            if (this.analysisModel == null || frr == null)
                return null;

            // analysis elements 1D along bar with Mark = barId
            IAnalysisElemBase analysisElements = this.analysisModel.Elements1D.FirstOrDefault(x => x.Mark == barId);
            // Bushes are searched only when no 1D element carries the Mark.
            if (analysisElements == null)
            {
                analysisElements = this.analysisModel.Bushes.FirstOrDefault(x => x.Mark == barId);
                if (analysisElements == null)
                {
                    return null;
                }
            }

            // A bush that is not an IFemElement1D leaves this null. Both branches below are then
            // skipped and an empty list is returned.
            IFemElement1D elementOfSectionId = analysisElements as IFemElement1D;
            IList<ResultElement1D> result1DList = new List<ResultElement1D>();
            INetReinforcement netReinforcement = null;
            if (elementOfSectionId != null)
            {
                // Without a 2D reinforcement for barId, netReinforcement stays null and control
                // goes straight to the bond path further down.
                if (this.analysisModel.Reinforcement.TryGet2DReinforcementById(barId, out IFemElement2D element2D))
                {
                    // When no group contains the element, FirstOrDefault yields the default pair,
                    // so reinforcementKey is 0.
                    KeyValuePair<int, IList<IFemElement1D>> elementGroup = this.analysisModel.ElementGroups.FirstOrDefault(x => x.Value.Contains(elementOfSectionId));
                    int reinforcementKey = elementGroup.Key;
                    Reinforcement2D reinforcement = this.Project.DesignData.Reinforcements2D.FirstOrDefault(x => x.Id == reinforcementKey);
                    // If this lookup fails, netReinforcement stays null and the bond path runs
                    // instead of the stress and strain branches.
                    if (reinforcement != null && this.analysisModel.Reinforcement.TryGet2DRoughReinforcementById(reinforcement.RoughSectionMark, out netReinforcement))
                    {
                        // When the found net reinforcement belongs to another section, the rough
                        // reinforcement store is searched with the same mark, and its output
                        // replaces the first result.
                        if (netReinforcement.Section.Mark != reinforcement.SectionMark)
                        {
                            this.analysisModel.RoughReinforcement.TryGet2DRoughReinforcementById(reinforcement.RoughSectionMark, out netReinforcement);
                        }
                    }

                    List<IFemElement1D> bars = new List<IFemElement1D>();
                    double scalingCoeff;
                    // A scaling coefficient is looked up by the 2D element's Mark and defaults to
                    // 1.0.
                    if (netReinforcement == null || !netReinforcement.ScalingParametersDictionary.TryGetValue(element2D.Mark, out scalingCoeff))
                    {
                        scalingCoeff = 1.0;
                    }

                    // Example: diameter 12 and coefficient 1 give 12 / 4 = 3 when
                    // ReinforcementDirection is true, or 12 / 3 = 4 when it is false.
                    double moment = element2D.ReinforcementDiameter * scalingCoeff / (element2D.ReinforcementDirection ? 4.0 : 3.0);
                    // Point ids with no matching 1D element are skipped, so bars can be shorter
                    // than Points.
                    foreach (int pointId in element2D.Points)
                    {
                        IFemElement1D femBar = this.analysisModel.Elements1D.FirstOrDefault(x => x.Mark == pointId);
                        if (femBar != null)
                        {
                            bars.Add(femBar);
                        }
                    }

                    // Distances from these two section end points to each bar's end node choose
                    // which bars are interpolated for positions 0 and 1.
                    IPoint3D point = this.analysisModel.Nodes.GetPoint(elementOfSectionId.BeginNode);
                    IPoint3D point2 = this.analysisModel.Nodes.GetPoint(elementOfSectionId.EndNode);
                    IList<Tuple<int, double>> bubbleSort1 = new List<Tuple<int, double>>();
                    IList<Tuple<int, double>> bubbleSort2 = new List<Tuple<int, double>>();
                    if (netReinforcement != null && res == ResultElement1DReader.ResultType.Stresses)
                    {
                        Dictionary<int, IList<ResultElement1D>> barResultsByEndNode = new Dictionary<int, IList<ResultElement1D>>();
                        foreach (IFemElement1D stressBar in bars)
                        {
                            // The reader's result list for this bar. It is filtered by cdgId just
                            // below.
                            IList<ResultElement1D> femBarRsFemPointList = this.ResultReader1D.ReadFemElementResults(stressBar);
                            IList<ResultElement1D> barResults = new List<ResultElement1D>();
                            // -1 selects every result. Any other value keeps only the entry whose
                            // Id matches, and nothing is kept if none matches.
                            if (cdgId == -1)
                            {
                                barResults = femBarRsFemPointList;
                            }
                            else
                            {
                                barResults = femBarRsFemPointList.Where((ResultElement1D x) => x.Id == cdgId).Take(1).ToList();
                            }

                            // A bar whose end node has no point ids in the analysis mesh is
                            // skipped entirely. It then gets no dictionary entry and no distances.
                            if (!netReinforcement.AnalysisMesh.TryGet1DElementPointIdsById(stressBar.EndNode, out IList<int> infos))
                            {
                                continue;
                            }
                            double groupTotal = 0.0;
                            foreach (int groupPointId in infos)
                            {
                                double scalingCoeff2;
                                // Each point of the bar's end node uses the same diameter and
                                // direction rule as moment, so groupTotal is the group total.
                                if (!netReinforcement.ScalingParametersDictionary.TryGetValue(groupPointId, out scalingCoeff2))
                                {
                                    scalingCoeff2 = 1.0;
                                }

                                groupTotal += netReinforcement.Geometry.Points[groupPointId].ReinforcementDiameter * scalingCoeff2 / (netReinforcement.Geometry.Points[groupPointId].ReinforcementDirection ? 4.0 : 3.0);
                            }

                            // Example: moment 3 and two group points worth 3 each give groupTotal
                            // 6, so every value is halved.
                            double barShare = moment / groupTotal;
                            for (int i = 0; i < barResults.Count; i++)
                            {
                                for (int j = 0; j < barResults[i].Positions.Count; j++)
                                {
                                    // The first six values are overwritten in place. With cdgId ==
                                    // -1, barResults is the list returned by the reader, so the objects
                                    // it returned are changed.
                                    for (int k = 0; k < 6; k++)
                                    {
                                        float scaledValue = barResults[i].Positions[j].Values[k] * (float)barShare;
                                        barResults[i].Positions[j].Values[k] = scaledValue;
                                    }
                                }
                            }

                            // Dictionary.Add throws ArgumentException if two bars share an end
                            // node.
                            barResultsByEndNode.Add(stressBar.EndNode, barResults);
                            // bubbleSort1 holds the distance from the section's begin point, and
                            // bubbleSort2 the distance from its end point.
                            double nodeDistance = GeomOperation.Distance(point, this.analysisModel.Nodes.GetPoint(stressBar.EndNode));
                            bubbleSort1.Add(Tuple.Create(stressBar.EndNode, nodeDistance));
                            nodeDistance = GeomOperation.Distance(point2, this.analysisModel.Nodes.GetPoint(stressBar.EndNode));
                            bubbleSort2.Add(Tuple.Create(stressBar.EndNode, nodeDistance));
                        }

                        // Sorting ascending by distance puts the two nearest bars at [0] and [1].
                        // At least two bars are required, so fewer give no results.
                        bubbleSort1.BubbleSort((Tuple<int, double> x) => x.Item2);
                        bubbleSort2.BubbleSort((Tuple<int, double> x) => x.Item2);
                        // With one bar or none, nothing is interpolated and the list stays empty.
                        if (barResultsByEndNode.Count > 1)
                        {
                            // Results are taken from the first entry the dictionary enumerates.
                            // Each one is matched with Equals in the two nearest bars' lists, and
                            // First throws if no equal entry is there.
                            foreach (ResultElement1D loadResult in barResultsByEndNode.First().Value.ToList())
                            {
                                ResultElement1D resultElement1D = new ResultElement1D(elementOfSectionId, loadResult.Id);
                                ResultElement1DPosition pos = new ResultElement1DPosition(0f, 0);
                                ResultElement1DPosition pos2 = new ResultElement1DPosition(1f, 1);
                                int key = bubbleSort1[0].Item1;
                                int key2 = bubbleSort1[1].Item1;
                                float firstValue = barResultsByEndNode[key].First((ResultElement1D x) => x.Equals(loadResult)).Positions[0].Values[1];
                                float secondValue = barResultsByEndNode[key2].First((ResultElement1D x) => x.Equals(loadResult)).Positions[0].Values[1];
                                // Values[1] of the first position is interpolated with weight d0 /
                                // (d0 + d1). Example: d0 = 1, d1 = 3, values 10 and 20 give 10 +
                                // 0.25 * 10 = 12.5.
                                double lambda = firstValue + (double)bubbleSort1[0].Item2 / ((double)bubbleSort1[0].Item2 + (double)bubbleSort1[1].Item2) * (secondValue - firstValue);
                                // The values were multiplied by moment / groupTotal above, so
                                // dividing by moment here leaves them divided by their group total
                                // and by ScaleFactor.
                                pos.Values[0] = (float)lambda / (float)netReinforcement.ScaleFactor / (float)moment;
                                // The same interpolation is repeated for the section's end point,
                                // using the end-point distances.
                                key = bubbleSort2[0].Item1;
                                key2 = bubbleSort2[1].Item1;
                                firstValue = barResultsByEndNode[key].First((ResultElement1D x) => x.Equals(loadResult)).Positions[0].Values[1];
                                secondValue = barResultsByEndNode[key2].First((ResultElement1D x) => x.Equals(loadResult)).Positions[0].Values[1];
                                lambda = firstValue + (double)bubbleSort2[0].Item2 / ((double)bubbleSort2[0].Item2 + (double)bubbleSort2[1].Item2) * (secondValue - firstValue);
                                pos2.Values[0] = (float)lambda / (float)netReinforcement.ScaleFactor / (float)moment;
                                resultElement1D.Positions.Add(pos);
                                resultElement1D.Positions.Add(pos2);
                                result1DList.Add(resultElement1D);
                            }
                        }
                    }
                    else if (netReinforcement != null && res == ResultElement1DReader.ResultType.Strains)
                    {
                        // Each bar's end node maps to a list of (end node result, begin node
                        // result) pairs.
                        IDictionary<int, IList<Tuple<ResultNode, ResultNode>>> nodePairsByEndNode = new Dictionary<int, IList<Tuple<ResultNode, ResultNode>>>();
                        foreach (IFemElement1D strainBar in bars)
                        {
                            IList<ResultNode> endNodeResults = this.NodeResultReader.ReadNodeResults(strainBar.EndNode);
                            IList<ResultNode> beginNodeResults = this.NodeResultReader.ReadNodeResults(strainBar.BeginNode);
                            IList<ResultNode> endResults = new List<ResultNode>();
                            IList<ResultNode> beginResults = new List<ResultNode>();
                            // With a cdgId, FirstOrDefault puts exactly one entry into each list,
                            // unlike the Take(1) filter on the stress path.
                            if (cdgId == -1)
                            {
                                endResults = endNodeResults;
                                beginResults = beginNodeResults;
                            }
                            else
                            {
                                endResults.Add(endNodeResults.FirstOrDefault((ResultNode x) => x.Mark == cdgId));
                                beginResults.Add(beginNodeResults.FirstOrDefault((ResultNode x) => x.Mark == cdgId));
                            }

                            netReinforcement.AnalysisMesh.TryGet1DElementPointIdsById(strainBar.EndNode, out IList<int> infos2);
                            IList<Tuple<ResultNode, ResultNode>> nodePairs = new List<Tuple<ResultNode, ResultNode>>();
                            // Pairs are formed by index, so the begin list needs at least as many
                            // entries as the end list.
                            for (int l = 0; l < endResults.Count; l++)
                            {
                                nodePairs.Add(Tuple.Create(endResults[l], beginResults[l]));
                            }

                            nodePairsByEndNode.Add(strainBar.EndNode, nodePairs);
                            double endNodeDistance = GeomOperation.Distance(point, this.analysisModel.Nodes.GetPoint(strainBar.EndNode));
                            bubbleSort1.Add(Tuple.Create(strainBar.EndNode, endNodeDistance));
                            endNodeDistance = GeomOperation.Distance(point2, this.analysisModel.Nodes.GetPoint(strainBar.EndNode));
                            bubbleSort2.Add(Tuple.Create(strainBar.EndNode, endNodeDistance));
                        }

                        bubbleSort1.BubbleSort((Tuple<int, double> x) => x.Item2);
                        bubbleSort2.BubbleSort((Tuple<int, double> x) => x.Item2);
                        // After normalizing, the dot products below are projections onto the unit
                        // reinforcement direction.
                        Vector vector = netReinforcement.Direction;
                        vector.Normalize();
                        // As on the stress path, at least two bars are needed for any output.
                        if (nodePairsByEndNode.Count > 1)
                        {
                            foreach (Tuple<ResultNode, ResultNode> loadPair in nodePairsByEndNode.First().Value.ToList())
                            {
                                // The new result takes its Id from the end node result's Mark.
                                ResultElement1D resultElement1D2 = new ResultElement1D(elementOfSectionId, loadPair.Item1.Mark);
                                ResultElement1DPosition pos3 = new ResultElement1DPosition(0f, 0);
                                ResultElement1DPosition pos4 = new ResultElement1DPosition(1f, 1);
                                int key3 = bubbleSort1[0].Item1;
                                int key4 = bubbleSort1[1].Item1;
                                // Of the two nearest bars, end node results are matched by the end
                                // Mark and begin node results by the begin Mark. First throws when
                                // either is missing.
                                Tuple<ResultNode, ResultNode> tuple = nodePairsByEndNode[key3].First((Tuple<ResultNode, ResultNode> x) => x.Item1.Mark == loadPair.Item1.Mark);
                                Tuple<ResultNode, ResultNode> tuple2 = nodePairsByEndNode[key3].First((Tuple<ResultNode, ResultNode> x) => x.Item2.Mark == loadPair.Item2.Mark);
                                Tuple<ResultNode, ResultNode> tuple3 = nodePairsByEndNode[key4].First((Tuple<ResultNode, ResultNode> x) => x.Item1.Mark == loadPair.Item1.Mark);
                                Tuple<ResultNode, ResultNode> tuple4 = nodePairsByEndNode[key4].First((Tuple<ResultNode, ResultNode> x) => x.Item2.Mark == loadPair.Item2.Mark);
                                float firstEndX = tuple.Item1.Values[0];
                                float firstEndY = tuple.Item1.Values[1];
                                float firstBeginX = tuple2.Item2.Values[0];
                                float firstBeginY = tuple2.Item2.Values[1];
                                float secondEndX = tuple3.Item1.Values[0];
                                float secondEndY = tuple3.Item1.Values[1];
                                float secondBeginX = tuple4.Item2.Values[0];
                                float secondBeginY = tuple4.Item2.Values[1];
                                // The same distance weight is applied to the first two values of
                                // both the end and the begin node.
                                double distanceWeight = (double)bubbleSort1[0].Item2 / ((double)bubbleSort1[0].Item2 + (double)bubbleSort1[1].Item2);
                                double endX = firstEndX + distanceWeight * (secondEndX - firstEndX);
                                double endY = firstEndY + distanceWeight * (secondEndY - firstEndY);
                                double beginX = firstBeginX + distanceWeight * (secondBeginX - firstBeginX);
                                double beginY = firstBeginY + distanceWeight * (secondBeginY - firstBeginY);
                                Vector firstPoint = new Vector(endX, endY);
                                Vector firstPoint2 = new Vector(beginX, beginY);
                                // Result is the absolute difference of the two projections.
                                // Example: direction (2, 0) becomes (1, 0), and end (3, 1) with
                                // begin (1, 4) gives |3 - 1| = 2.
                                double projectedDifference = Math.Abs(Vector.Multiply(firstPoint, vector) - Vector.Multiply(firstPoint2, vector));
                                pos3.Values[0] = (float)projectedDifference;
                                // The same steps are repeated with the distances from the
                                // section's end point to fill position 1.
                                key3 = bubbleSort2[0].Item1;
                                key4 = bubbleSort2[1].Item1;
                                tuple = nodePairsByEndNode[key3].First((Tuple<ResultNode, ResultNode> x) => x.Item1.Mark == loadPair.Item1.Mark);
                                tuple2 = nodePairsByEndNode[key3].First((Tuple<ResultNode, ResultNode> x) => x.Item2.Mark == loadPair.Item2.Mark);
                                tuple3 = nodePairsByEndNode[key4].First((Tuple<ResultNode, ResultNode> x) => x.Item1.Mark == loadPair.Item1.Mark);
                                tuple4 = nodePairsByEndNode[key4].First((Tuple<ResultNode, ResultNode> x) => x.Item2.Mark == loadPair.Item2.Mark);
                                firstEndX = tuple.Item1.Values[0];
                                firstEndY = tuple.Item1.Values[1];
                                firstBeginX = tuple2.Item2.Values[0];
                                firstBeginY = tuple2.Item2.Values[1];
                                secondEndX = tuple3.Item1.Values[0];
                                secondEndY = tuple3.Item1.Values[1];
                                secondBeginX = tuple4.Item2.Values[0];
                                secondBeginY = tuple4.Item2.Values[1];
                                distanceWeight = (double)bubbleSort2[0].Item2 / ((double)bubbleSort2[0].Item2 + (double)bubbleSort2[1].Item2);
                                endX = firstEndX + distanceWeight * (secondEndX - firstEndX);
                                endY = firstEndY + distanceWeight * (secondEndY - firstEndY);
                                beginX = firstBeginX + distanceWeight * (secondBeginX - firstBeginX);
                                beginY = firstBeginY + distanceWeight * (secondBeginY - firstBeginY);
                                Vector secondPoint = new Vector(endX, endY);
                                Vector secondPoint2 = new Vector(beginX, beginY);
                                projectedDifference = Math.Abs(Vector.Multiply(secondPoint, vector) - Vector.Multiply(secondPoint2, vector));
                                pos4.Values[0] = (float)projectedDifference;
                                resultElement1D2.Positions.Add(pos3);
                                resultElement1D2.Positions.Add(pos4);
                                result1DList.Add(resultElement1D2);
                            }
                        }
                    }
                }
            }

            // This path runs only when no net reinforcement was found, so its results never mix
            // with those of the two branches above.
            if (netReinforcement == null)
            {
                if (elementOfSectionId != null)
                {
                    // The element's Mark is mapped to an id. Bond elements are searched for it
                    // first, and 2D elements only when no bond element has it.
                    if (this.analysisModel.BondElementMap.TryGetValue(elementOfSectionId.Mark, out int bondElementId))
                    {
                        IList<ResultElement2DBase> results2D = null;
                        IConcreteReinforcementBondElement bondElement = this.analysisModel.BondElements.FirstOrDefault(x => x.Mark == bondElementId);
                        if (bondElement != null)
                        {
                            results2D = frr.ReadBondResults(bondElement).ToList<ResultElement2DBase>();
                        }
                        else
                        {
                            IFemElement2D femElement2D = this.analysisModel.Elements2D.FirstOrDefault(x => x.Mark == bondElementId);
                            if (femElement2D != null)
                            {
                                results2D = frr.ReadElementResults(femElement2D).ToList<ResultElement2DBase>();
                            }
                        }

                        if (results2D != null)
                        {
                            IList<ResultElement2DBase> selectedResults = new List<ResultElement2DBase>();
                            // Here a cdgId matching no result leaves the selection empty.
                            if (cdgId == -1)
                            {
                                selectedResults = results2D;
                            }
                            else
                            {
                                selectedResults = results2D.Where(x => x.Id == cdgId).Take(1).ToList();
                            }

                            foreach (ResultElement2DBase result2D in selectedResults)
                            {
                                ResultElement1D resultElement1D3 = new ResultElement1D(elementOfSectionId, result2D.Id);
                                // A position is created only for Strains and Stresses. Both build
                                // the same position at 0, and at 1 further down.
                                ResultElement1DPosition position = null;
                                if (res == ResultElement1DReader.ResultType.Strains)
                                {
                                    position = new ResultElement1DPosition(0f, 0);
                                }
                                else if (res == ResultElement1DReader.ResultType.Stresses)
                                {
                                    position = new ResultElement1DPosition(0f, 0);
                                }

                                // The begin node's values from the 2D result fill position 0.
                                ResultElement2DNode node = result2D.Nodes.FirstOrDefault(x => x.Id == elementOfSectionId.BeginNode);
                                // Each pair copies node value Item2 into position value Item1.
                                // Example: (0, 3) copies Values[3] into Values[0].
                                foreach (Tuple<int, int> order in foundationReinforcementOrder)
                                {
                                    position.Values[order.Item1] = node.Values[order.Item2];
                                }

                                resultElement1D3.Positions.Add(position);
                                if (res == ResultElement1DReader.ResultType.Strains)
                                {
                                    position = new ResultElement1DPosition(1f, 1);
                                }
                                else if (res == ResultElement1DReader.ResultType.Stresses)
                                {
                                    position = new ResultElement1DPosition(1f, 1);
                                }

                                // The end node's values fill position 1 through the same mapping.
                                node = result2D.Nodes.FirstOrDefault(x => x.Id == elementOfSectionId.EndNode);
                                foreach (Tuple<int, int> order in foundationReinforcementOrder)
                                {
                                    position.Values[order.Item1] = node.Values[order.Item2];
                                }

                                resultElement1D3.Positions.Add(position);
                                result1DList.Add(resultElement1D3);
                            }
                        }
                    }
                }
            }

            // Holds the results of only one of the two paths. It is empty when neither path
            // produced output.
            return result1DList;
        }
    }
}
