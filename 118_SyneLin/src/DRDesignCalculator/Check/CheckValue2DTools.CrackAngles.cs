/*
 * Finds a crack direction for each cracked 2D node by averaging internal forces over a cluster of
 * nearby nodes. CollectConnectedNodes builds such a cluster: it walks outward from a node through
 * the elements attached to it and keeps the nodes that lie within a given width of a fixed centre
 * point. GetAngleOfCracks takes these clusters, weights each element's nodal values by the
 * element's mapped value, averages them and turns the averages into principal values and an angle.
 * GetPartsMap is separate and maps each 2D element to its part key.
 */
using AnalysisModel;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
    public static partial class CheckValue2DTools
    {
        /// <summary>
        /// Recursive flood fill: point is never changed, so every distance is measured from the
        /// same centre, not from the node being visited. notCrackNodes acts as both result and
        /// visited set. Each node it reaches must be a key of crackedNodes and of the matching
        /// mapped dictionary.
        /// </summary>
        private static void CollectConnectedNodes(IList<Tuple<NodeKey, IList<IAnalysisElemBase>>> notCrackNodes, NodeKey node, ref Point point, IDictionary<NodeKey, IList<IAnalysisElemBase>> crackedNodes, double widthMin, IDictionary<int, Point> mappedNodes, IDictionary<int, Point> mappedPoints)
        {
            foreach (var element in crackedNodes[node])
            {
                var el = element as IFemElement2D;

                if (el is IFemElement2D)
                {
                    // Only the first 3 node ids are used for triangles and the first 4 for
                    // quadrilaterals.
                    for (var i = 0; i < (((IFemElement2D)el).Is4Nodes ? 4 : 3); i++)
                    {
                        var thisNodeBeforeMapping = ((IFemElement2D)el).GetNodeId(i);
                        var n = MatrixOperations.Get2DPoint(thisNodeBeforeMapping, true);

                        if (!n.Equals(node))
                        {
                            if (!notCrackNodes.Any(x => x.Item1.Equals(n)))
                            {
                                // get Vector from node to current node
                                var vector = Point.Subtract(mappedNodes[thisNodeBeforeMapping], point);

                                // The 0.0001 tolerance keeps nodes lying exactly on the width
                                // limit. For example, with widthMin 0.5, a node 0.50005 away is
                                // still collected.
                                if (vector.Length < widthMin + 0.0001)
                                {
                                    notCrackNodes.Add(Tuple.Create(n, crackedNodes[n]));
                                    CollectConnectedNodes(notCrackNodes, n, ref point, crackedNodes, widthMin, mappedNodes, mappedPoints);
                                }
                            }
                        }
                    }
                }
                else if (element is IFemElement2DPoly)
                {
                    var poly = element as IFemElement2DPoly;
                    // Index -1 stands for the element's own NodeId, which is looked up in
                    // mappedNodes. Indices from 0 are its Points, which are looked up in
                    // mappedPoints, so both kinds of node can join the cluster.
                    for (var i = -1; i < poly.Points.Count; i++)
                    {
                        NodeKey p = null;

                        Vector vector;
                        var len = 0.0;

                        if (i == -1)
                        {
                            p = MatrixOperations.Get2DPoint(poly.NodeId, true);
                            vector = Point.Subtract(mappedNodes[p.Id], point);
                            len = vector.Length;
                        }
                        else
                        {
                            p = MatrixOperations.Get2DPoint(poly.Points[i], false);
                            vector = Point.Subtract(mappedPoints[p.Id], point);
                            len = vector.Length;
                        }

                        // The distance is already computed, but a node is added only if it is not
                        // the current node and is not yet in the cluster. This check is what stops
                        // the recursion from looping.
                        if (!p.Equals(node) && !notCrackNodes.Any(x => x.Item1.Equals(p)))
                        {

                            if (len < widthMin + 0.0001)
                            {
                                notCrackNodes.Add(Tuple.Create(p, crackedNodes[p]));
                                CollectConnectedNodes(notCrackNodes, p, ref point, crackedNodes, widthMin, mappedNodes, mappedPoints);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Part2d entries are added first and FemDesignType2D entries after them. Dictionary.Add
        /// throws if the same element appears twice, whether in one collection or in both.
        /// </summary>
        public static IDictionary<AnalysisModel.IAnalysisElemBase, int> GetPartsMap(IDRDResult result)
        {
            var map = new Dictionary<IAnalysisElemBase, int>();

            foreach (var pair in result.EdCollectors.Part2d)
            {
                var p = pair.Key;
                foreach (var i in pair.Value)
                {
                    map.Add(i, p);
                }
            }

            foreach (var pair in result.EdCollectors.FemDesignType2D)
            {
                var p = pair.Key;
                foreach (var i in pair.Value)
                {
                    map.Add(i, p);
                }
            }

            return map;
        }

        public static IDictionary<NodeKey, Tuple<double, Vector>> GetAngleOfCracks(IDRDResult result, 
            IDictionary<NodeKey, IList<Tuple<NodeKey, IList<IAnalysisElemBase>>>> nodes, 
            int index,
            IDictionary<int, Point> mappedNodes, IDictionary<int, Point> mappedPoints)
        {
            // A node gets an entry only when its weights sum to a non-zero value and the largest
            // principal value is positive. Other nodes are left out.
            var rtv = new Dictionary<NodeKey, Tuple<double, Vector>>();
            foreach (var node in nodes)
            {
                var array = new List<IAnalysisElemBase>();
                // The set holds the node itself and every node in its cluster. Only nodal values
                // at these nodes are counted, even though whole elements are fetched.
                var nodesProcessed = new HashSet<NodeKey>();
                nodesProcessed.Add(node.Key);

                foreach (var item in node.Value)
                {
                    nodesProcessed.Add(item.Item1);

                    foreach (var i in item.Item2)
                    {
                        // Removing duplicates keeps an element shared by several cluster nodes
                        // from being fetched and weighted more than once.
                        if (!array.Contains(i))
                        {
                            array.Add(i);
                        }
                    }
                }
                var filter = result.GetElement2DValue(array, index);
                var SumWeight = 0.0f;
                var SumWeightMx = 0.0f;
                var SumWeightMy = 0.0f;
                var SumWeightMxy = 0.0f;

                // search 2D nodes elements and calculate principal internal forces and angle
                foreach (var f in filter)
                {
                    // The element's mapped value is split evenly among its nodes, giving each node
                    // a share of the weight. For example, a quadrilateral with a value of 8 gives
                    // each node a weight of 2.
                    var weight = (float)MatrixOperations.GetMappedValue(f.Element, mappedNodes, mappedPoints);
                    if (f.Element is IFemElement2D)
                    {
                        if (((IFemElement2D)f.Element).Is4Nodes)
                            weight = weight / 4;
                        else
                            weight = weight / 3;
                    }
                    else if (f.Element is IFemElement2DPoly)
                    {
                        var poly = f.Element as IFemElement2DPoly;
                        weight = weight / poly.Points.Count;
                    }

                    foreach (var i in f.Nodes)
                    {
                        if (i != null)
                        {
                            // Components 5, 6 and 7 are summed into the three accumulators. For
                            // example, two cluster nodes with a weight of 2 and first components
                            // of 10 and 20 give a sum of 60 over a total weight of 4.
                            if (nodesProcessed.Contains(MatrixOperations.Get2DPoint(i.NodeId, i.EccIndex)))
                            {
                                SumWeightMx += i.Values[5] * weight;
                                SumWeightMy += i.Values[6] * weight;
                                SumWeightMxy += i.Values[7] * weight;
                                SumWeight += weight;
                            }
                        }
                    }
                }
                // Dividing by the total weight turns the sums into weighted averages. In the
                // example above this gives 60 / 4 = 15. A near-zero total is skipped so the code
                // never divides by it.
                if (System.Math.Abs(SumWeight) > 1e-9f)
                {
                    SumWeightMx = SumWeightMx / SumWeight;
                    SumWeightMy = SumWeightMy / SumWeight;
                    SumWeightMxy = SumWeightMxy / SumWeight;

                    var mainValues = MainValues.GetMainValues(SumWeightMx, SumWeightMy, SumWeightMxy);

                    if (mainValues.SigmaMax() > 0)
                    {
                        // The principal angle is turned by a quarter turn (pi/2) before it is
                        // stored with the eigenvectors.
                        var alpha = mainValues.Alpha() + System.Math.PI / 2;
                        rtv.Add(node.Key, Tuple.Create(alpha, mainValues.Eigenvectors()));
                    }
                }

            }

            return rtv;
        }
    }
}
